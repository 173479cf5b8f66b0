/*
 * Launches a device on a new random temp path and checks the splash screen, then the welcome
 * screen. It then checks that each welcome button opens its screen and that Up or Back returns to
 * the welcome screen.
 */
using System.IO;
using Device;
using Xunit;

namespace VTP.Tests
{
    [Collection(ServicesFixture.Name)]
    public class StartTests
    {
        [Fact]
        public void LaunchShowsTheSplashThenTheWelcomeScreenWhoseButtonsLeadOn()
        {
            var device = new DeviceHost(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));

            var screen = device.Launch();

            // Launch returns the screens it passed through, so the splash comes first and the
            // welcome screen follows in the same text.
            Assert.StartsWith("== LoadingPageActivity", screen);
            Assert.Contains("== WelcomeScreenActivity", screen);
            Assert.Contains("== SignInScreenActivity", device.Click("signInButton"));
            Assert.Contains("== WelcomeScreenActivity", device.Up());
            Assert.Contains("== CreateAccountSwipeActivity", device.Click("howItWorksButton"));
            Assert.Contains("== WelcomeScreenActivity", device.Back());
            Assert.Contains("== RentalAgencyRemainderActivity", device.Click("createReservationButton"));
            Assert.Contains("== SignUpScreenActivity", device.Click("okButton"));
        }
    }
}
