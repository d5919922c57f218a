/*
 * After Play, clicks the Next View button twice and checks that the two objects of the Views
 * camera switch take turns being active, with the ViewName label following.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CameraSwitchTest : GameTest
{
    [Fact]
    public void NextCameraShowsOnlyTheNextViewAndWraps()
    {
        Do("click Play");
        CameraSwitch views = Get<CameraSwitch>("Views");
        Assert.Equal("Front View", Get<Text>("ViewName").text);

        Do("click Next View");
        Assert.False(views.objects[0].activeSelf);
        Assert.True(views.objects[1].activeSelf);
        Assert.Equal("Side View", Get<Text>("ViewName").text);

        // With two views, a second click wraps back to the first.
        Do("click Next View");
        Assert.True(views.objects[0].activeSelf);
        Assert.False(views.objects[1].activeSelf);
        Assert.Equal("Front View", Get<Text>("ViewName").text);
    }
}
