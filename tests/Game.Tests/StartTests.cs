using Xunit;

namespace Game.Tests
{
    public class StartTests : Harness
    {
        // The start: scene 0 (Splash) fills its bar after half a second over three seconds, then scene "Game" (1) loads
        // with the login screen live, and the app-wide objects of scene 0 stay.
        [Fact]
        public void SplashBarFillsThenLoginSceneLoads()
        {
            LoadScene(0);
            Run(0.4f);
            Assert.Equal("Splash", ActiveScene);
            SpalshEnagler splash = Find<SpalshEnagler>();
            Assert.Equal(0f, splash.loadingbar.fillAmount);

            Run(1.6f);
            Assert.InRange(splash.loadingbar.fillAmount, 0.1f, 0.95f);

            Assert.True(RunUntil(() => ActiveScene == "Game", 3f));
            Assert.Null(Find<SpalshEnagler>());
            LoginActivity login = Find<LoginActivity>();
            Assert.NotNull(login);
            Assert.Same(login, LoginActivity.Instance);
            Assert.True(login.isActiveAndEnabled);
            Assert.NotNull(OBTATIAHud.Instance);
            Assert.NotNull(SoundManager.Instance);
            Run(1f);
            Assert.Equal("Game", ActiveScene);
            Assert.Contains("scene: Game (1)", Lines);
            Assert.Empty(Exceptions);
        }
    }
}
