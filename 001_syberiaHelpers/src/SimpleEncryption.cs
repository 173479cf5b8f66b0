/*
 * Encodes a string as a run of three-digit decimal numbers and decodes it back. SimpleEncrypt
 * writes a random three-digit seed, then six digits for each character: three for the shifted
 * value and three random digits that SimpleDecrypt skips. Each character is shifted by (previous
 * value + position), alternately subtracted and added, and wrapped into 32–127. SimpleDecrypt
 * repeats the same chain with the opposite signs.
 */
using System;
using System.Text;

namespace syberia.Helpers
{
    public static class SimpleEncryption
    {
        public static string SimpleEncrypt(string Data)
        {
            StringBuilder sb = new StringBuilder();
            Random rand = new Random();
            int Factor = -1;
            int PKey = rand.Next(32, 127);
            sb.Append(PKey.ToString("d3"));//add the key

            for (int i = 0; i < Data.Length; i++)
            {
                int ThisVal = (int)Data[i];
                ThisVal += ((PKey + i) * Factor);
                // Wraps the value into 32..127 in steps of 96; for example 20 becomes 116, and 130
                // becomes 34.
                while (ThisVal < 32 || ThisVal > 127)
                {
                    if (ThisVal < 32)
                        ThisVal = 128 - (32 - ThisVal);
                    if (ThisVal > 127)
                        ThisVal -= 96;
                }

                sb.Append(ThisVal.ToString("d3"));
                sb.Append(rand.Next(32, 127).ToString("d3"));
                Factor *= -1;
                // Chains the next shift to this encoded value, which SimpleDecrypt reads back from
                // the same three digits.
                PKey = ThisVal;
            }
            return (sb.ToString());
        }

        public static string SimpleDecrypt(string Data)
        {
            StringBuilder sb = new StringBuilder();
            int Factor = 1;
            int PKey = int.Parse(Data.Substring(0, 3));
            // Steps six digits at a time so the random filler after each value is skipped.
            // sb.Length equals the encrypt-side index i.
            for (int i = 3; i < Data.Length; i += 6)
            {
                int ThisVal = int.Parse(Data.Substring(i, 3));
                ThisVal += ((PKey + sb.Length) * Factor);
                while (ThisVal < 32 || ThisVal > 127)
                {
                    if (ThisVal < 32)
                        ThisVal = 128 - (32 - ThisVal);
                    if (ThisVal > 127)
                        ThisVal -= 96;
                }
                sb.Append((char)ThisVal);
                Factor *= -1;
                PKey = int.Parse(Data.Substring(i, 3));
            }
            return (sb.ToString());
        }
    }
}
