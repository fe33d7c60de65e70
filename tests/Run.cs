using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RunTests
{
    [Fact]
    public void Smoke()
    {
        PlayerPrefs.DeleteAll();
        Scenes.Register();
        Host.Run("scene Easy_level");
        Host.Run("wait 3");
        Assert.Equal(21, GameObject.FindGameObjectWithTag("Player").transform.position.x, 1);
    }
}
