/*
 * Tests the telescope and eyepiece selection screens: their filter menus, the size of each
 * unfiltered list, and the Select button that copies a row into the main screen's fields. Rows
 * reads the first column of each row as the grid's data view holds it, so each expectation depends
 * on which rows pass a filter and on their order. Selecting sets the grid's current cell on the UI
 * thread before Select is clicked; Cancel then closes the screen, so the main screen can be read.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class SelectionTests
{
    /// <summary>
    /// Reads the data view behind the grid rather than its painted cells, so it returns the rows
    /// the view holds now, in its order; the first cell of each must be text.
    /// </summary>
    private static string[] Rows(Program kogaku, string screen, string table)
    {
        DataGrid grid = kogaku.Get<DataGrid>(screen, table);
        return kogaku.Ui(() => ((DataView)grid.DataSource).Cast<DataRowView>().Select(row => (string)row[0]).ToArray());
    }

    [Fact]
    public void EachFilterShowsJustTheRowsItNames()
    {
        using (Program kogaku = new Program())
        {
            kogaku.Click("_frmmain", "_cmdsco");
            // Each entry is a menu, one of its items, then the names expected in order;
            // Assert.Equal on sequences fails on any extra, missing or reordered row.
            string[][] scopes =
            {
                new[] { "Type", "Astrographs", "Takahashi FSQ-106EDX4" },
                new[] { "Type", "Dall Kirkhams", "Takahashi Mewlon-180C" },
                new[] { "Type", "Dobsonian", "Orion SkyQuest XT8" },
                new[] { "Type", "Klevstovs", "Vixen VC200L" },
                new[] { "Type", "Maktsutovs", "Celestron NexStar 127 SLT", "Meade ETX-125 Observer" },
                new[] { "Type", "Newton", "Saxon 1309 EQ3" },
                new[] { "Type", "Refractors", "Kasai BLANCA-80EDT", "Kenko Sky Explorer SE102", "Tele Vue NP101is", "TMB 130/910" },
                new[] { "Type", "Ritchey-Chretian", "Orion 8 f/8 Ritchey-Chretien" },
                new[] { "Type", "Schmidt-Cassegrains", "Celestron NexStar 8SE", "Meade LX200 ACF 10" },
                new[] { "Manufacturer", "Celestron", "Celestron NexStar 8SE", "Celestron NexStar 127 SLT" },
                new[] { "Manufacturer", "Kasai", "Kasai BLANCA-80EDT" },
                new[] { "Manufacturer", "Kenko", "Kenko Sky Explorer SE102" },
                new[] { "Manufacturer", "Meade", "Meade LX200 ACF 10", "Meade ETX-125 Observer" },
                new[] { "Manufacturer", "Orion", "Orion SkyQuest XT8", "Orion 8 f/8 Ritchey-Chretien" },
                new[] { "Manufacturer", "Saxon", "Saxon 1309 EQ3" },
                new[] { "Manufacturer", "Takahashi", "Takahashi FSQ-106EDX4", "Takahashi Mewlon-180C" },
                new[] { "Manufacturer", "Tele Vue", "Tele Vue NP101is" },
                new[] { "Manufacturer", "TMB", "TMB 130/910" },
                new[] { "Manufacturer", "Vixen", "Vixen VC200L" },
            };
            foreach (string[] filter in scopes)
            {
                kogaku.Menu("_frmselectscope", filter[0], filter[1]);
                Assert.Equal(filter.Skip(2), Rows(kogaku, "_frmselectscope", "_tblsco"));
            }
            // The type lists hold 1+1+1+1+2+1+4+1+2 = 14 telescopes, which All must show together.
            kogaku.Menu("_frmselectscope", "All");
            Assert.Equal(14, Rows(kogaku, "_frmselectscope", "_tblsco").Length);
            kogaku.Click("_frmselectscope", "_cmdcancelscope");

            kogaku.Click("_frmmain", "_cmdepl");
            // These filters are items of the Filters menu, so each entry is the item's text then
            // the expected names; a name can appear under more than one filter.
            string[][] eyepieces =
            {
                new[] { "Narrow Field", "Tele Vue Plossl 32mm", "Tele Vue Plossl 55mm" },
                new[] { "Wide Field", "Tele Vue Nagler 13mm T6", "Tele Vue Panoptic 41mm", "Pentax XW 14mm", "Baader Hyperion 8mm", "Explore Scientific 82 30mm", "Celestron X-Cel LX 25mm" },
                new[] { "2 inch Barrel", "Tele Vue Plossl 55mm", "Tele Vue Panoptic 41mm", "Explore Scientific 82 30mm" },
                new[] { "1.25 inch Barrel", "Tele Vue Plossl 32mm", "Tele Vue Nagler 13mm T6", "Pentax XW 14mm", "Baader Hyperion 8mm", "Celestron X-Cel LX 25mm" },
            };
            foreach (string[] filter in eyepieces)
            {
                kogaku.Menu("_frmselecteyepiece", "Filters", filter[0]);
                Assert.Equal(filter.Skip(1), Rows(kogaku, "_frmselecteyepiece", "_tblepc"));
            }
            kogaku.Menu("_frmselecteyepiece", "Filters", "Show all");
            // Narrow 2 plus wide 6, and 2 inch 3 plus 1.25 inch 5, both give the 8 of Show all.
            Assert.Equal(8, Rows(kogaku, "_frmselecteyepiece", "_tblepc").Length);
            kogaku.Click("_frmselecteyepiece", "_cmdcanceleyepiece");
        }
    }

    [Fact]
    public void SelectCopiesTheSelectedTelescopeToTheMainScreen()
    {
        using (Program kogaku = new Program())
        {
            kogaku.Click("_frmmain", "_cmdsco");
            kogaku.Menu("_frmselectscope", "Manufacturer", "Takahashi");
            DataGrid grid = kogaku.Get<DataGrid>("_frmselectscope", "_tblsco");
            // DataGridCell takes the row first: row 1 is the second of the two rows that this
            // manufacturer filter leaves.
            kogaku.Ui(() => grid.CurrentCell = new DataGridCell(1, 0));
            kogaku.Click("_frmselectscope", "_cmdselectscope");
            kogaku.Click("_frmselectscope", "_cmdcancelscope");
            Assert.Equal("Takahashi Mewlon-180C", kogaku.Text("_frmmain", "_txtscope"));
            // Aperture, focal length and obstruction all come from the chosen row.
            Assert.Equal("180", kogaku.Text("_frmmain", "_txtap"));
            Assert.Equal("2160", kogaku.Text("_frmmain", "_txtfl"));
            Assert.Equal("31", kogaku.Text("_frmmain", "_txtobs"));
        }
    }

    [Fact]
    public void SelectCopiesTheSelectedEyepieceToTheMainScreen()
    {
        using (Program kogaku = new Program())
        {
            kogaku.Click("_frmmain", "_cmdepl");
            kogaku.Menu("_frmselecteyepiece", "Filters", "2 inch Barrel");
            DataGrid grid = kogaku.Get<DataGrid>("_frmselecteyepiece", "_tblepc");
            // Row 1 of the 2 inch list is its second entry, the 41 mm eyepiece with a 68° field.
            kogaku.Ui(() => grid.CurrentCell = new DataGridCell(1, 0));
            kogaku.Click("_frmselecteyepiece", "_cmdselecteyepiece");
            kogaku.Click("_frmselecteyepiece", "_cmdcanceleyepiece");
            Assert.Equal("41", kogaku.Text("_frmmain", "_txtoc"));
            Assert.Equal("68", kogaku.Text("_frmmain", "_txtfov"));
        }
    }

    [Fact]
    public void TheSensorScreenShowsTheFiguresOfTheChosenSensor()
    {
        using (Program kogaku = new Program())
        {
            // The sensor button stays disabled while Eyepiece is chosen, and choosing a sensor
            // enables it.
            Assert.False(kogaku.Get<Button>("_frmmain", "_btnccd").Enabled);
            kogaku.Choose("_frmmain", "_cmbcam", 2);
            kogaku.Click("_frmmain", "_btnccd");
            Assert.Equal("  Data - Kodak KAF-8300", kogaku.Text("_frmccdfacts", "_labccdcam"));
            // 3326 × 2504 pixels is 8.33 million, hence 8.3 Megapixel, and 17.96 mm / 3326 = 5.4
            // µm.
            Assert.Equal("Sensor class: 8.3 Megapixel\r\nPixel area: 3326 x 2504 pixels\r\nLight area: 17.96 x 13.52mm\r\n"
                + "Pixel size: 5.4 x 5.4µm\r\nLine resolution: 93l/mm\r\n", kogaku.Text("_frmccdfacts", "_labccd"));
            // the outline: 17.96 mm x 640/288 px either side of x = 120, 13.52 mm x 390/180 px either side of y = 185
            Assert.Equal(System.Drawing.Color.FromArgb(255, 255, 0).ToArgb(), kogaku.Drawing("_frmccdfacts").GetPixel(80, 185).ToArgb());
            // This screen is closed directly on the UI thread, so it can be opened again for
            // another sensor.
            kogaku.Ui(() => kogaku.Screen("_frmccdfacts").Close());

            kogaku.Choose("_frmmain", "_cmbcam", 3);
            kogaku.Click("_frmmain", "_btnccd");
            // A sensor under a million pixels is reported in Kilopixel.
            Assert.StartsWith("Sensor class: 390 Kilopixel\r\n", kogaku.Text("_frmccdfacts", "_labccd"));
        }
    }
}
