/*
 * Checks entering the game: the server's silver reaches the status bar through the large-number
 * formatting, and logging into an existing account with a wrong password keeps the player out.
 */
using Xunit;
using static ET.Tests.Session;

namespace ET.Tests
{
    public class StartTests
    {

        [Fact]
        public void StartReachesMainWithTheServersSilver()
        {
            Start(u => u.nSilverCurrency = "12345");
            Assert.NotNull(UI("UIWorld"));
            Assert.NotNull(UI("UIStatusBar"));
            Assert.Equal(LargeNumberHelper.LargeNumberTransformed("12345"), Text(Bar + "SilverCurrencyBgImg/SilverTxt"));
        }

        [Fact]
        public void WrongPasswordDoesNotEnterTheGame()
        {
            string account = Start();
            Start(account: account, password: "wrong", toMain: false);
            RunUntil(() => UnityEngine.Engine.Print(null).Contains("\"密码错误\""));
            // Three more seconds show that no main screen appears late.
            Run(3);
            Assert.Null(UI("UIWorld"));
            Assert.False(Cache.Instance.IsLoginAccount);
        }
    }
}
