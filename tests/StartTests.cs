/*
 * Starts parts of the manager against the temporary registry that RegistryTest sets up. The tests
 * cover Init on an empty store, the main window's status strip in both restart states, the
 * activation window's image, and whether Core's product version agrees with the window's. Each
 * test that builds a domainKeysForm calls Core.Init first. Core.RequiresIISRestart is set before
 * Show and put back to false afterwards, because Core's state is static and shared by all tests.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace GarneLix.ThinkDKIM.Manager.Tests
{
    public class StartTests : RegistryTest
    {
        [Fact]
        public void Init_OnAnEmptyRegistry_CreatesTheDomainKeysKeyAndLoadsNone()
        {
            // Init must create the DomainKeys key itself, since OpenSubKey returns null for a key
            // that does not exist.
            Core.Init();

            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(Core.REGISTRY_DOMAINKEYS_KEY))
            {
                Assert.NotNull(key);
                Assert.Empty(key.GetSubKeyNames());
            }
            Assert.Empty(Core.DomainKeys);
        }

        [Fact]
        public void MainWindow_OpensWithItsResourcesAndShowsTheStatus()
        {
            Core.Init();

            using (var form = new domainKeysForm())
            {
                Core.RequiresIISRestart = false;
                form.Show();
                var status = form.Controls.OfType<StatusStrip>().Single().Items[0];
                // With no restart pending, the first status item shows the count of loaded keys,
                // here 0.
                Assert.Equal("0 DomainKey(s)", status.Text);
                Assert.NotNull(status.Image);
                Assert.NotNull(form.Icon);
            }

            using (var form = new domainKeysForm())
            {
                Core.RequiresIISRestart = true;
                form.Show();
                var status = form.Controls.OfType<StatusStrip>().Single().Items[0];
                // With a restart pending, the same item shows the restart notice instead of the
                // count, with both image and text.
                Assert.StartsWith("In order for your changes to take effect", status.Text);
                Assert.Equal(ToolStripItemDisplayStyle.ImageAndText, status.DisplayStyle);
                Core.RequiresIISRestart = false;
            }
        }

        [Fact]
        public void ActivationWindow_OpensWithItsImage()
        {
            using (var form = new formActivation())
            {
                // Single throws unless there is exactly one panel holding exactly one picture box,
                // so any other layout fails the test.
                var panel = form.Controls.OfType<Panel>().Single();
                Assert.NotNull(panel.Controls.OfType<PictureBox>().Single().Image);
            }
        }

        [Fact]
        public void ProductVersion_ParsesAsSystemVersion()
        {
            // The check below compares only major, minor and build. Version's constructor throws
            // if either string does not parse, and ToString(3) throws if either has fewer than
            // three parts.
            Core.Init();

            // Check for Updates sends the window's version and compares it with the reply's.
            using (var form = new domainKeysForm())
                Assert.Equal(new Version(Core.GetProductVersion()).ToString(3), new Version(form.ProductVersion).ToString(3));
        }
    }
}
