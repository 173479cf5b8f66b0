/*
 * Checks four rules without a device: the stored-settings store and how long its values last, the
 * zip input filter, Eastern time conversion, and card expiry dates. The store test points HOME at
 * a temporary folder and back. For that reason the class has its own collection with parallel runs
 * turned off.
 */
using System;
using System.IO;
using syberia.Model;
using Android.Text;
using VTP.Droid.Extensions;
using VTP.Droid.Filters;
using Xunit;

namespace VTP.Tests
{
    /// <summary>The stored settings, the zip filter and the date rules that sign-in, trips and cards rest on.
    /// Not run beside other tests: the store test points HOME elsewhere for a while.</summary>
    [CollectionDefinition(nameof(RulesTests), DisableParallelization = true)]
    [Collection(nameof(RulesTests))]
    public class RulesTests
    {
        [Fact]
        public void StoredValuesStayInTheDataFolderForTheirDays()
        {
            // HOME is saved first so the finally can put it back whatever fails.
            var home = Environment.GetEnvironmentVariable("HOME");
            // A new Guid-named folder under temp keeps the store away from any earlier data.
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            try
            {
                Environment.SetEnvironmentVariable("HOME", folder);
                // The third argument is how many days a value is kept: 2000 keeps it, and 0 makes
                // it read back as null.
                RealmDataAccess.SaveData("UserName", "alice", 2000);
                // The value is saved as quoted text, and the typed GetData<string> must return it
                // without the quotes.
                RealmDataAccess.SaveData("Guid", "\"abc\"", 2000);
                RealmDataAccess.SaveData("AppDataDate", "x", 0);
                Assert.Equal("alice", RealmDataAccess.GetData("UserName").DataValue);
                Assert.Equal("abc", RealmDataAccess.GetData<string>("Guid"));
                Assert.Null(RealmDataAccess.GetData("AppDataDate"));   // saved for 0 days
                Assert.Null(RealmDataAccess.GetData("Missing"));

                // With HOME pointed at another folder the value is not found, and pointing it back
                // finds it again.
                Environment.SetEnvironmentVariable("HOME", folder + "-other");
                Assert.Null(RealmDataAccess.GetData("UserName"));
                Environment.SetEnvironmentVariable("HOME", folder);
                Assert.Equal("alice", RealmDataAccess.GetData("UserName").DataValue);

                // DeleteData removes one key and leaves the others, while ClearAllRealm removes
                // them all.
                RealmDataAccess.DeleteData("UserName");
                Assert.Null(RealmDataAccess.GetData("UserName"));
                Assert.NotNull(RealmDataAccess.GetData("Guid"));
                RealmDataAccess.ClearAllRealm();
                Assert.Null(RealmDataAccess.GetData("Guid"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("HOME", home);
                // Both folders are removed together with their contents.
                Directory.Delete(folder, true);
                Directory.Delete(folder + "-other", true);
            }
        }

        [Fact]
        public void ZipFilterRefusesAnEditThatBreaksThePattern()
        {
            var filter = new InputLengthFilter();
            // The zip pattern is supplied through the ZipCodeRegex delegate; this one allows one
            // to five digits.
            filter.ZipCodeRegex += () => "^[0-9]{1,5}$";
            // In an Android input filter a null result accepts the edit. Accepts passes the typed
            // text and the current field, with at and upTo as the part being replaced.
            bool Accepts(string text, string typed, int at, int upTo) =>
                filter.FilterFormatted(new Java.Lang.String(typed), 0, typed.Length, new SpannedString(text), at, upTo) == null;

            // Typing 5 after 1234 gives 12345, five digits, and is accepted. A sixth digit or a
            // letter breaks the pattern; replacing the 1 in 12345 with 9 gives 92345, which is
            // accepted.
            Assert.True(Accepts("1234", "5", 4, 4));
            Assert.False(Accepts("12345", "6", 5, 5));
            Assert.False(Accepts("123", "A", 3, 3));
            Assert.True(Accepts("12345", "9", 0, 1));   // replaces a digit
            Assert.True(Accepts("1", "", 0, 1));        // clears the field
        }

        [Fact]
        public void EasternTimeFollowsDaylightSaving()
        {
            // In January, 17:00 UTC minus five hours gives noon. In July, daylight saving makes
            // 16:00 UTC minus four hours give noon.
            Assert.Equal(new DateTime(2024, 1, 15, 12, 0, 0), new DateTime(2024, 1, 15, 17, 0, 0, DateTimeKind.Utc).EasternTime());
            Assert.Equal(new DateTime(2024, 7, 15, 12, 0, 0), new DateTime(2024, 7, 15, 16, 0, 0, DateTimeKind.Utc).EasternTime());
        }

        [Fact]
        public void CardIsGoodThroughTheLastDayOfItsMonth()
        {
            // The result is the last day of the given month, so February 2024, a leap year, gives
            // the 29th. The DateTime it is called on is DateTime.Now, yet the results are fixed
            // dates.
            Assert.Equal(new DateTime(2024, 2, 29), DateTime.Now.CreditCardExpiryDate(2, 2024));
            Assert.Equal(new DateTime(2025, 12, 31), DateTime.Now.CreditCardExpiryDate(12, 2025));
        }
    }
}
