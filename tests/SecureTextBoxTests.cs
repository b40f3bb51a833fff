/*
 * Checks that a SecureTextBox given an empty SecureString keeps Text and SecureText equal to the
 * last text set.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using GarneLix.ThinkDKIM.Manager.Controls;
using Xunit;

namespace GarneLix.ThinkDKIM.Manager.Tests
{
    public class SecureTextBoxTests
    {
        [Fact]
        public void SecureText_HoldsExactlyTheText()
        {
            using (var textBox = new SecureTextBox { SecureText = new SecureString() })
            {
                // A second assignment checks that the secure copy is replaced, not appended to.
                textBox.Text = "first password";
                textBox.Text = "p@ss wörd";

                Assert.Equal("p@ss wörd", textBox.Text);
                Assert.Equal("p@ss wörd", Read(textBox.SecureText));
            }
        }

        private static string Read(SecureString secureString)
        {
            IntPtr bstr = Marshal.SecureStringToBSTR(secureString);
            try
            {
                return Marshal.PtrToStringBSTR(bstr);
            }
            finally
            {
                // Zeroing before freeing leaves no plain copy of the text in unmanaged memory.
                Marshal.ZeroFreeBSTR(bstr);
            }
        }
    }
}
