/*
 * Drives the main window end to end through the Harness helpers. Each test opens a MainWindow on
 * the UI thread, works its controls as a user would, and checks the router list, the picked
 * interface and the texts the dialogs showed. Open picks the PC's interface unless called with
 * pick: false, and Search answers password prompts with the given replies, in order. These tests
 * share a collection with RuleTests, so xUnit never runs them in parallel while both change the
 * static GlobalVar fields.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static QuaviZa.Tests.Harness;

namespace QuaviZa.Tests
{
    /// <summary>One short test a job, through the real MainWindow and the routers' stand-in.</summary>
    [Collection("QuaviZa")]
    public class JobTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so Routers() runs before every test here and
        /// each one starts from the same routers.
        /// </summary>
        public JobTests()
        {
            Routers();
        }

        /// <summary>
        /// The first router's row in column order: address and mask, the two columns after them,
        /// then name, location and firmware.
        /// </summary>
        static readonly string[] FirstRouter =
            { "198.51.100.10", "255.255.255.0", "020000000001", "SN10000001", "Router Hall A", "Building 1", "2.4.1" };

        [Fact]
        public void Start_lists_the_interface_as_name_address_mask()
        {
            OnUi(() =>
            {
                using (MainWindow window = Open(pick: false))
                {
                    Assert.Equal(PcInterface + ": 198.51.100.1 / 255.255.255.0 ()", Interface(window));
                    Assert.True(window.txtNoteSearchRouters.Visible);
                }
            });
        }

        [Fact]
        public void Pick_keeps_the_interface_and_clears_the_router_list()
        {
            OnUi(() =>
            {
                using (MainWindow window = Open(pick: false))
                {
                    // A row is added first so the test can prove that picking an interface empties
                    // the list, while refreshing keeps it.
                    window.listviewRouter.Items.Add("old row");
                    // Picking copies the interface's name, address and mask into the static
                    // GlobalVar fields checked below.
                    window.cmbBoxNetworkInterfaces.SelectedItem = Interface(window);
                    Assert.Equal(PcInterface, GlobalVar.gstrFriendlyNameSelectedEthIf);
                    Assert.Equal("198.51.100.1", GlobalVar.gstrIPAdresse_PC_selected_EthIf);
                    Assert.Equal("255.255.255.0", GlobalVar.gstrSubnetMask_PC_selected_EthIf);
                    Assert.Empty(window.listviewRouter.Items);
                    Assert.False(window.txtNoteSearchRouters.Visible);
                }
            });
        }

        [Fact]
        public void Search_lists_the_routers_sorted_with_name_location_firmware()
        {
            OnUi(() =>
            {
                using (MainWindow window = Open())
                {
                    // the routers' replies to another PC's search are not listed
                    OtherPcSearches();
                    List<string> seen = Search(window, Dialogs.Skip);
                    Assert.Equal(3, window.listviewRouter.Items.Count);
                    Assert.Equal(FirstRouter, Row(window, 0));
                    Assert.Equal(new[] { "198.51.100.20", "255.255.255.0", "020000000002", "SN10000002" }, Row(window, 1).Take(4));
                    Assert.Equal(new[] { "203.0.113.10", "255.255.255.128", "020000000003", "SN10000003" }, Row(window, 2).Take(4));
                    Assert.All(Row(window, 2).Skip(4), text => Assert.Equal("no access (other Subnet)", text));
                    Assert.Equal(new[] { "Error retrieving device parameters" }, seen);
                }
            });
        }

        [Fact]
        public void Password_retry_fills_the_row_and_skip_marks_it()
        {
            OnUi(() =>
            {
                using (MainWindow window = Open())
                {
                    // The first prompt gets a wrong password and the second gets the right one,
                    // after which row 1 holds the router's name, location and firmware.
                    Search(window, Dialogs.Retry("wrong"), Dialogs.Retry("router2pass"));
                    Assert.Equal(new[] { "Router Hall B", "Building 2", "2.3.0" }, Row(window, 1).Skip(4));

                    // A new search answered with Skip overwrites those values, so each search
                    // rewrites the rows.
                    Search(window, Dialogs.Skip);
                    Assert.All(Row(window, 1).Skip(4), text => Assert.Equal("no access (no default password)", text));
                }
            });
        }

        [Fact]
        public void Change_IP_moves_the_router_and_updates_its_row()
        {
            OnUi(() =>
            {
                using (MainWindow window = Open())
                {
                    Search(window, Dialogs.Skip);
                    // The change dialog works on the focused row, so the first router is focused
                    // before the click.
                    window.listviewRouter.FocusedItem = window.listviewRouter.Items[0];
                    // nor taken for the router's answer while the dialog waits
                    OtherPcSearches();
                    // Answering runs the click with the dialog filled in as given. It returns the
                    // texts in the order they were shown, and the second one reports the result.
                    List<string> seen = Answering(() => Click(window, "btnChangeIP"),
                        Dialogs.ChangeIP("198.51.100.11", "255.255.255.0", DefaultPassword));
                    Assert.EndsWith("successfully changed to         198.51.100.11 / 255.255.255.0", seen[1]);
                    Assert.Equal(new[] { "198.51.100.11", "255.255.255.0" }, Row(window, 0).Take(2));
                    // Reading system_name at the new address shows that the router itself moved,
                    // not only its row.
                    Assert.Equal("Router Hall A", Call(Functions, "GetRouterConfigurationDataByHTTP", "198.51.100.11", DefaultPassword, "system_name"));
                }
            });
        }

        [Fact]
        public void Double_click_on_a_router_of_another_network_warns()
        {
            OnUi(() =>
            {
                using (MainWindow window = Open())
                {
                    Search(window, Dialogs.Skip);
                    // Row 2 is the router on the other network, so a double-click gives one
                    // warning and opens no page.
                    List<string> seen = Answering(() => DoubleClick(window, 2));
                    Assert.StartsWith("The Router Web interface cannot be opened due to different IP networks", seen.Single());
                }
            });
        }

        [Fact]
        public void Refresh_keeps_the_picked_interface_and_the_router_list()
        {
            OnUi(() =>
            {
                using (MainWindow window = Open())
                {
                    window.listviewRouter.Items.Add("row");
                    // Refreshing must leave the same interface in the combo box and must not clear
                    // the list.
                    Click(window, "btnRefreshEthInterfaces");
                    Assert.Equal(Interface(window), window.cmbBoxNetworkInterfaces.Text);
                    Assert.Single(window.listviewRouter.Items);
                }
            });
        }

        [Fact]
        public void Information_shows_its_box()
        {
            OnUi(() =>
            {
                using (MainWindow window = Open(pick: false))
                {
                    List<string> seen = Answering(() => Click(window, "btnInformation"));
                    Assert.StartsWith("This program searches for", seen.Single());
                }
            });
        }
    }
}
