/*
 * Builds biometric login, username-change and password-change requests from a user name and device
 * string by hashing both repeatedly with MD5. CreateHashedData picks a random round count from 2
 * to 8, and each round feeds the uppercase hex text of the previous digest back in as UTF-8 bytes.
 * The three builders turn the final hex bytes back into strings and pair them with a qualifier
 * made of the device's first two characters plus that count. The two change requests also carry
 * the session GUID from AppSession.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using VTP.Model;
using syberia.Model;

namespace VTP.Droid.Helpers
{
    public static class HashHelper
    {
        #region Methods
        /// <summary>
        /// Each byte becomes two uppercase hex digits, so a 16-byte MD5 digest becomes a
        /// 32-character string.
        /// </summary>
        private static string ConvertMD5Bytes(byte[] byteArray)
        {
            var hashString = new StringBuilder();
            for (int i = 0; i < byteArray.Length; i++)
            {
	            hashString.Append(byteArray[i].ToString("X2"));
            }

            return hashString.ToString();
        }
        #endregion

        #region Subclasses
        internal class HashedData
        {
            public byte[] UserHash { get; set; }

            public byte[] DeviceHash { get; set; }

            public int Iterator { get; set; }
        }

        public static BiometricLoginRequest CreateBiometricLoginRequest(string user, string device, uint account)
        {
	        var data = CreateHashedData(user, device);
            
            // Substring(0, 2) throws when device has fewer than two characters; for device "ab12"
            // and 5 rounds the figure is "ab5".
            return new BiometricLoginRequest
            {
	            AccountNumber = account.ToString(),
	            UserName = Encoding.UTF8.GetString(data.UserHash),
	            DeviceId = Encoding.UTF8.GetString(data.DeviceHash),
	            Figure = $"{device.Substring(0, 2)}{data.Iterator}"
            };
        }

        public static ChangeUsernameRequest CreateBiometricChangeUsernameRequest(string user, string device)
        {
	        var data = CreateHashedData(user, device);

	        return new ChangeUsernameRequest
             {
	             Guid = AppSession.SessionGuid,
                 NewUserName = user,
                 DeviceId = Encoding.UTF8.GetString(data.DeviceHash),
                 Qualifier = $"{device.Substring(0, 2)}{data.Iterator}"
             };
        }

        public static ChangePasswordRequest CreateBiometricChangePasswordRequest(string user, string device, string newPassword)
        {
	        var data = CreateHashedData(user, device);

	        return new ChangePasswordRequest
	        {
		        Guid = AppSession.SessionGuid,
		        NewPassword = newPassword,
		        DeviceId = Encoding.UTF8.GetString(data.DeviceHash),
		        Qualifier = $"{device.Substring(0, 2)}{data.Iterator}"
	        };
        }

        private static HashHelper.HashedData CreateHashedData(string user, string device)
        {
	        var md5 = MD5.Create();
	        var userH = Encoding.UTF8.GetBytes(user);
	        var devH = Encoding.UTF8.GetBytes(device);

	        HashHelper.HashedData result = new HashHelper.HashedData();

	        var random = new Random();
	        // The upper bound is exclusive, so the count is 2 to 8, and it travels in the Figure
	        // or Qualifier field so the hashes can be matched to their round count.
	        var iterator = random.Next(2, 9);

	        for (int i = 0; i < iterator; i++)
	        {
		        // Each round hashes the previous round's hex text rather than its raw digest, so
		        // from round two on the input is 32 ASCII bytes.
		        userH = md5.ComputeHash(userH);
		        var str = ConvertMD5Bytes(userH);
		        userH = Encoding.UTF8.GetBytes(str);

		        // The device string is hashed in lockstep with the user string, so both go through
		        // the same number of rounds.
		        devH = md5.ComputeHash(devH);
		        str = ConvertMD5Bytes(devH);
		        devH = Encoding.UTF8.GetBytes(str);
	        }

	        result.Iterator = iterator;
	        result.UserHash = userH;
	        result.DeviceHash = devH;
	        return result;
        }
        #endregion
    }
}
