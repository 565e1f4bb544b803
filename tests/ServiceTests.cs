/*
 * Exercises the game's service calls end to end against the Service process. One test reads the
 * high-score list from two entry points. The other saves a hole from the editor, then finds it in
 * the user-holes list and plays it. Rows are seeded through Service.Update, the UI is driven
 * through Plugin clicks, moves and typing, and Game.Until waits out each asynchronous service
 * reply.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BallBounce;
using Silverlight.Hosting;
using Xunit;

namespace Tests
{
    public class ServiceTests : IClassFixture<Service>
    {
        [Fact]
        public void TheHighScoreListShowsTheBestFiveFromTheMenuAndThePageLink()
        {
            BallBounce.Page page = Game.Start();
            // Six rows force one off the list. The expected order ranks by score ascending,
            // breaking ties by time: 40 at 0:05:00 comes before 40 at 0:07:00, then 50, 60 and 70,
            // while 90 is left out.
            foreach (string row in new[] { "'Cy',60,'0:09:00'", "'Al',40,'0:07:00'", "'Di',90,'0:01:00'", "'Bo',40,'0:05:00'", "'Ed',50,'0:02:00'", "'Fi',70,'0:03:00'" })
            {
                Service.Update("insert into SilverPuttHighScores select " + row + ",getdate()");
            }
            // The menu must be ready before its high-score button is clicked.
            Game.Until(delegate { return Plugin.Find("btnCourseStart") != null; });
            Plugin.Click("btnHighScores");
            Game.Until(delegate { return Game.Text("lblScores") != ""; });
            string[] rows = Game.Text("lblScores").Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(5, rows.Length);
            Assert.StartsWith("1. Bo   40   0:05:00", rows[0]);
            Assert.StartsWith("2. Al   40", rows[1]);
            Assert.StartsWith("5. Fi   70", rows[4]);
            Plugin.Click("btnOk");
            Assert.False(Game.Shows<HighScores>(page));

            // A press at this point on the page is the second way to open the same list.
            Plugin.MouseDown(560, 418);
            Game.Until(delegate { return Game.Text("lblScores") != ""; });
            Assert.True(Game.Shows<HighScores>(page));
            Plugin.Click("btnOk");
            Assert.False(Game.Shows<HighScores>(page));
        }

        [Fact]
        public void AHoleSavedInTheEditorIsListedUnderUserHolesAndPlays()
        {
            // A decimal comma in the player's culture must not change what is saved and read back.
            CultureInfo culture = CultureInfo.CurrentCulture;
            // German formatting writes decimals with a comma.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                BallBounce.Page page = Game.StartEditor();
                // A level row is seeded directly, yet the user-holes list later holds exactly one
                // item, so this row must not appear there.
                Service.Update("insert into ball_levels select 'Course hole','',0,0,100,100,'4,10,10,60,30,2,0,25,0,1;',1,2,'Course1',30,30");
                Plugin.Click("btnSave");
                // Save checks the required pieces in order: the drop mat first, then the sign.
                Assert.StartsWith("You must place a drop matt", Game.Text("lblMsg"));
                Plugin.Click("btnOk");
                Game.Place("imgBallDrop", 80, 200);
                Plugin.Click("btnSave");
                Assert.StartsWith("You must place a sign", Game.Text("lblMsg"));
                Plugin.Click("btnOk");
                Game.Place("imgSign", 400, 60);
                Game.Place("imgGoal", 400, 200);
                Game.Place("imgWallBlock", 250, 280);
                Game.Place("imgWallBlock", 150.5, 280);
                // An empty name and a 51-character name must both be rejected.
                foreach (string name in new[] { "", new string('x', 51) })
                {
                    // The first Save opens the name entry, and the second submits it.
                    Plugin.Click("btnSave");
                    Plugin.Type("txtName", name);
                    Plugin.Click("btnSave");
                    Assert.StartsWith("Invalid Level Name", Game.Text("lblMsg"));
                    Plugin.Click("btnOk");
                }
                Plugin.Click("btnSave");
                // The apostrophe must survive saving and reading back, as the list item later
                // shows the same text.
                Plugin.Type("txtName", "Dogleg's end");
                Plugin.MouseDown(300, 215);
                Plugin.MouseUp(300, 215);
                Plugin.Click("btnSave");
                // The save reply is asynchronous, so the test waits for the message box before
                // reading it.
                Game.Until(delegate { return Game.Shows<MsgBox>(page); });
                Assert.StartsWith("Your hole has been saved!", Game.Text("lblMsg"));
                Plugin.Click("btnOk");

                Plugin.Click("btnMainMenu");
                Game.Until(delegate { return Plugin.Find("btnUserLevels") != null; });
                Plugin.Click("btnUserLevels");
                Game.Until(delegate { return Game.Shows<LevelList>(page); });
                ListBox list = Game.Find<ListBox>("lbmain");
                ListBoxItem item = Assert.IsType<ListBoxItem>(Assert.Single(list.Items));
                Assert.Equal("Dogleg's end", item.Content);
                Plugin.Click(item.Name);
                Game.Until(delegate { return Game.Ball(page).IsDropping; });
                Sign sign = page.MyCanvas.Children.OfType<Sign>().Single();
                // The saved hole loads as hole 1 with par 4.
                Assert.Equal("Hole 1", sign.HoleText);
                Assert.Equal("Par 4", sign.ParText);
                // Both walls read back 5 left and 50 up from where they were placed: 250,280
                // becomes 245,230.
                Assert.Contains(page.MyCanvas.Children.OfType<WallBlock>(), w => w.WallType == WallBlock.enWallType.Block && w.PosX == 245 && w.PosY == 230);
                // The fractional x survives the round trip under the comma culture: 150.5 becomes
                // 145.5.
                Assert.Contains(page.MyCanvas.Children.OfType<WallBlock>(), w => w.WallType == WallBlock.enWallType.Block && w.PosX == 145.5 && w.PosY == 230 && w.GetHeight() == 100);
                Goal goal = page.MyCanvas.Children.OfType<Goal>().Single();
                // The goal placed at 400,200 reads back offset by 7.5 on each axis.
                Assert.Equal(new Point(392.5, 192.5), new Point(goal.PosX, goal.PosY));
                Game.Drop(page);
                Game.PuttAtGoal(page);
                Game.Until(delegate { return Game.Shows<LevelDone>(page); });
                // Quit returns to the menu, where the user-holes button is clicked again at once.
                Plugin.Click("btnQuit");

                Plugin.Click("btnUserLevels");
                Game.Until(delegate { return Game.Shows<LevelList>(page); });
                // Cancel must close the list and leave the main menu showing.
                Plugin.Click("btnCancel");
                Assert.False(Game.Shows<LevelList>(page));
                Assert.Equal(Visibility.Visible, page.MainCanvas.Children.OfType<MainMenu>().Single().Visibility);
            }
            finally
            {
                // The culture is restored even when an assertion fails, so other tests run under
                // the usual culture.
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
