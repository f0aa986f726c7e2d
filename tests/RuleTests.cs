/*
 * Checks the rules the window's jobs rest on: the byte layout of the two request frames, how a
 * search handles faulty or duplicate replies, which change-IP entries are refused, the HTTP read
 * results, the subnet test, and the warning shown when no interface is picked. Tests that need
 * routers call Routers themselves, optionally with a scenario file. Private methods are reached by
 * name through Call.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static QuaviZa.Tests.Harness;

namespace QuaviZa.Tests
{
    /// <summary>The rules, branches and error paths that the jobs rest on.</summary>
    [Collection("QuaviZa")]
    public class RuleTests
    {
        [Fact]
        public void Request_frames_are_laid_out_byte_by_byte()
        {
            // The hex MAC string becomes six bytes after six 0xFF bytes, and every byte past the
            // first 18 is zero, up to 60 bytes.
            byte[] info = (byte[])Call(Functions, "CreatePacket_REQ_DevInfo", "001122AABBCC");
            Assert.Equal(60, info.Length);
            Assert.Equal(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0x00, 0x11, 0x22, 0xAA, 0xBB, 0xCC, 0x89, 0x0E, 1, 0, 1, 0 }, info.Take(18));
            Assert.All(info.Skip(18), b => Assert.Equal(0, b));

            // The first six bytes come from the first string and the next six from the second. The
            // new address and mask end the data as four bytes each, and zeros pad the frame to 60
            // bytes.
            byte[] setIP = (byte[])Call(Functions, "CreatePacket_REQ_SetIP", "020000000001", "001122AABBCC", "198.51.100.11", "255.255.255.0", "pw");
            Assert.Equal(60, setIP.Length);
            Assert.Equal(new byte[] { 2, 0, 0, 0, 0, 1, 0x00, 0x11, 0x22, 0xAA, 0xBB, 0xCC, 0x89, 0x0E, 1, 0, 2, 0,
                                      5, 2, (byte)'p', (byte)'w', 3, 8, 198, 51, 100, 11, 255, 255, 255, 0 }, setIP.Take(32));
            Assert.All(setIP.Skip(32), b => Assert.Equal(0, b));
        }

        [Fact]
        public void Search_skips_a_too_long_reason_and_ends_at_a_status_other_than_1()
        {
            // The routers are set up from faults.json for this test alone, so tests that need the
            // usual routers call Routers() again.
            Routers("faults.json");
            OnUi(() =>
            {
                using (MainWindow window = Open())
                {
                    List<string> seen = Search(window);
                    // The search ends with one error naming code 3, yet one router is still
                    // listed, and its name has been read.
                    Assert.Equal("Error occured trying to detect Routers inside of connected network. Error code: 3", seen.Single());
                    Assert.Equal(new[] { "198.51.100.10" }, window.listviewRouter.Items.Cast<System.Windows.Forms.ListViewItem>().Select(i => i.Text));
                    Assert.Equal("Router Hall A", Row(window, 0)[4]);
                }
            });
        }

        [Fact]
        public void Two_routers_with_one_IP_get_one_warning_no_names_and_no_web_page()
        {
            Routers("duplicate.json");
            OnUi(() =>
            {
                using (MainWindow window = Open())
                {
                    List<string> seen = Search(window);
                    // Both replies are listed, but a shared address gives one warning and leaves
                    // the name, location and firmware columns empty.
                    Assert.Contains("At least 2 of detected Routers have the same IP address (198.51.100.30)", seen.Single());
                    Assert.Equal(2, window.listviewRouter.Items.Count);
                    Assert.All(Row(window, 0).Skip(4).Concat(Row(window, 1).Skip(4)), text => Assert.Equal("", text));

                    seen = Answering(() => DoubleClick(window, 1));
                    Assert.StartsWith("The Web interface of selected Router cannot be opened because at least 2 of detected Routers have the same IP address (198.51.100.30)", seen.Single());
                }
            });
        }

        [Fact]
        public void Change_IP_refuses_bad_entries_and_shows_the_routers_refusals()
        {
            Routers();
            OnUi(() =>
            {
                using (MainWindow window = Open())
                {
                    Search(window, Dialogs.Skip);
                    window.listviewRouter.FocusedItem = window.listviewRouter.Items[0];
                    // Each entry holds the address, mask and password, then the text expected in
                    // the second message. Octets 300 and 256 exceed 255, and the last three
                    // entries draw the router's own reasons, including one for a 31-character
                    // password.
                    string[][] tries =
                    {
                        new[] { "300.1.1.1", "255.255.255.0", DefaultPassword, "No valid IP address." },
                        new[] { "198.51.100.12", "255.255.256.0", DefaultPassword, "No valid Subnet mask." },
                        new[] { "198.51.100.12", "255.255.255.0", "wrong", "Reason: Invalid password" },
                        new[] { "198.51.100.12", "255.255.255.0", new string('p', 31), "Reason: Invalid password" },
                        new[] { "203.0.113.200", "255.255.255.0", DefaultPassword, "Reason: Bad IP address" }
                    };
                    foreach (string[] attempt in tries)
                    {
                        List<string> seen = Answering(() => Click(window, "btnChangeIP"), Dialogs.ChangeIP(attempt[0], attempt[1], attempt[2]));
                        Assert.Contains(attempt[3], seen[1]);
                        // Every refused attempt must leave the first row's address unchanged.
                        Assert.Equal("198.51.100.10", Row(window, 0)[0]);
                    }
                }
            });
        }

        [Fact]
        public void Reading_over_HTTP_gives_the_value_or_says_why_not()
        {
            Routers();
            // The three cases give a value, the no-default-password text, and the timeout text for
            // 198.51.100.99.
            Assert.Equal("2.4.1", Call(Functions, "GetRouterConfigurationDataByHTTP", "198.51.100.10", DefaultPassword, "fwversion"));
            Assert.Equal("no access (no default password)", Call(Functions, "GetRouterConfigurationDataByHTTP", "198.51.100.20", DefaultPassword, "fwversion"));
            Assert.Equal("no HTTP access (Timeout)", Call(Functions, "GetRouterConfigurationDataByHTTP", "198.51.100.99", DefaultPassword, "fwversion"));
        }

        [Fact]
        public void Same_IP_network_needs_equal_network_IDs()
        {
            OnUi(() =>
            {
                // Built directly instead of through Open, because the comparison needs no
                // interface or routers.
                using (MainWindow window = new MainWindow())
                {
                    Assert.Equal(true, Call(window, "CheckIfSameIPSubnet", "198.51.100.10", "255.255.255.0", "198.51.100.1", "255.255.255.0"));
                    Assert.Equal(false, Call(window, "CheckIfSameIPSubnet", "203.0.113.10", "255.255.255.128", "198.51.100.1", "255.255.255.0"));
                    Assert.Equal(false, Call(window, "CheckIfSameIPSubnet", "198.51.100.10", "255.255.0.0", "198.51.100.1", "255.255.255.0"));
                }
            });
        }

        [Fact]
        public void Search_and_refresh_warn_when_no_interface_is_picked()
        {
            Routers();
            OnUi(() =>
            {
                using (MainWindow window = Open(pick: false))
                {
                    // Both clicks are made with no interface picked, so the same prompt must
                    // appear twice.
                    List<string> seen = Answering(() => { Click(window, "btnSearchRouter"); Click(window, "btnRefreshEthInterfaces"); });
                    Assert.Equal(2, seen.Count(text => text == "First select the PC's network interface which will be used to search for Routers."));
                }
            });
        }
    }
}
