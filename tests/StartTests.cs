using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void J1_Boot_with_TestVersion_today_shows_Expired_and_loads_nothing()
    {
        var start = Place<StartSceneController>("StartSceneController");
        var version = Place<TestVersion>("TestVersion");
        version.label = new GameObject("Label").AddComponent<UILabel>();
        Set(version, "target", start.gameObject);
        start.gameObject.SetActive(true);
        version.gameObject.SetActive(true);

        Host.RunSeconds(3f);

        Assert.Equal("Expired", version.label.text);
        Assert.True(StartSceneController.expired);
        Assert.Equal("", Application.loadedLevelName);
    }
}
