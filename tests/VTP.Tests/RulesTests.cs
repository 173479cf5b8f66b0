using System;
using System.IO;
using syberia.Model;
using VTP.Droid.Extensions;
using Xunit;

namespace VTP.Tests
{
    /// <summary>The stored settings and the date rules that sign-in, trips and card checks rest on.</summary>
    public class RulesTests
    {
        [Fact]
        public void StoredValuesStayInTheDataFolderForTheirDays()
        {
            var home = Environment.GetEnvironmentVariable("HOME");
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            try
            {
                Environment.SetEnvironmentVariable("HOME", folder);
                RealmDataAccess.SaveData("UserName", "alice", 2000);
                RealmDataAccess.SaveData("Guid", "\"abc\"", 2000);
                RealmDataAccess.SaveData("AppDataDate", "x", 0);
                Assert.Equal("alice", RealmDataAccess.GetData("UserName").DataValue);
                Assert.Equal("abc", RealmDataAccess.GetData<string>("Guid"));
                Assert.Null(RealmDataAccess.GetData("AppDataDate"));   // saved for 0 days
                Assert.Null(RealmDataAccess.GetData("Missing"));

                Environment.SetEnvironmentVariable("HOME", folder + "-other");
                Assert.Null(RealmDataAccess.GetData("UserName"));
                Environment.SetEnvironmentVariable("HOME", folder);
                Assert.Equal("alice", RealmDataAccess.GetData("UserName").DataValue);

                RealmDataAccess.DeleteData("UserName");
                Assert.Null(RealmDataAccess.GetData("UserName"));
                Assert.NotNull(RealmDataAccess.GetData("Guid"));
                RealmDataAccess.ClearAllRealm();
                Assert.Null(RealmDataAccess.GetData("Guid"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("HOME", home);
                Directory.Delete(folder, true);
                Directory.Delete(folder + "-other", true);
            }
        }

        [Fact]
        public void EasternTimeFollowsDaylightSaving()
        {
            Assert.Equal(new DateTime(2024, 1, 15, 12, 0, 0), new DateTime(2024, 1, 15, 17, 0, 0, DateTimeKind.Utc).EasternTime());
            Assert.Equal(new DateTime(2024, 7, 15, 12, 0, 0), new DateTime(2024, 7, 15, 16, 0, 0, DateTimeKind.Utc).EasternTime());
        }

        [Fact]
        public void CardIsGoodThroughTheLastDayOfItsMonth()
        {
            Assert.Equal(new DateTime(2024, 2, 29), DateTime.Now.CreditCardExpiryDate(2, 2024));
            Assert.Equal(new DateTime(2025, 12, 31), DateTime.Now.CreditCardExpiryDate(12, 2025));
        }
    }
}
