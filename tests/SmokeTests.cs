using UnityEngine.SceneManagement;
using Xunit;

public class SmokeTests
{
    [Fact]
    public void LoginReachesTheLobby()
    {
        using Play play = new Play();
        play.Login();
        Assert.Equal(10000f, buttonLogic.mainMoney);
    }
}
