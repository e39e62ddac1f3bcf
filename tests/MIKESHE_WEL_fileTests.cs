/*
 * Tests that drive MIKESHE_WEL_file through the files in the data folder: reading sample.wel into
 * a report string and filter tables, writing a copy and an empty file, reporting broken files, and
 * updating a progress bar. They also check the PFS value splitting of MIKE_PFS_node and the path
 * joining of RelativePath. Several tests write files into the same data folder (broken.wel,
 * empty.wel, bar.wel, sample.wel_writeTest.txt).
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace EvnoMex
{
    public class MIKESHE_WEL_fileTests
    {
        /// <summary>
        /// The data folder is resolved beside the test binaries, so the sample files must be copied
        /// next to the build output.
        /// </summary>
        static readonly String sData = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");

        [Fact]
        public void Read_ListsWellFieldsWellsAndFilters()
        {
            MIKESHE_WEL_file WEL = new MIKESHE_WEL_file();
            // The third argument caps the listing: with 2, the report shows two well rows and then
            // "...", though the file holds three wells. Rows are split on Environment.NewLine.
            String[] sLines = WEL.Read(sData, "sample.wel", 2).Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            Assert.True(WEL.OkRead);
            Assert.Equal("In Section [WELLFIELD], NoWellFields= 2", sLines[0]);
            Assert.Equal("In Section [WELLDATA], NoWells= 3", sLines[1]);
            Assert.StartsWith("WellID,X,Y,WellFiID,WellFiNa,NoFilters,Top,Bottom,", sLines[2]);
            Assert.StartsWith("'W1',1000.5,2000.25,1,'North field',2,5,-10.5,1,0.5,,|.\\pump.dfs0|,1,", sLines[3]);
            Assert.Equal("'W2',1500,2500,2,'South field',1,0,-8,0,1,,|.\\pump.dfs0|,3,,,,", sLines[4]);
            Assert.Equal(new[] { "..." }, sLines.Skip(5));
            // One count per well: W1 has two filters, the others one each, as the NoFilters column
            // of the rows shows.
            Assert.Equal(new[] { 2, 1, 1 }, WEL.NoFilters);
            Assert.Equal("'South field'", WEL.GetWellFieldNameFromID(2));
            // An unknown well-field ID gives an empty string rather than an exception.
            Assert.Equal("", WEL.GetWellFieldNameFromID(7));
            // The lowercase lookup still finds WELLDATA, so GetNodeIndex ignores case.
            Assert.Equal("WELLDATA", WEL.WEL[WEL.GetNodeIndex("welldata")].Label);
            // A missing file is reported in the returned text instead of throwing.
            Assert.Contains("Error while reading the file.", new MIKESHE_WEL_file().Read(sData, "none.wel", 10));
        }

        [Fact]
        public void Read_FillsItemColumnsFromTheDfs0()
        {
            MIKESHE_WEL_file WEL = new MIKESHE_WEL_file();
            WEL.Read(sData, "sample.wel", 10);
            // Skip(7) passes over the first seven filter columns. The last four hold the item
            // name, item description, unit and value type taken from the dfs0 item that the filter
            // points to.
            Assert.Equal(new[] { "Pumping", "Pumping Rate", "m^3/s", "MeanStepBackward" }, WEL.TableFilters[0][0].Skip(7));
            Assert.Equal(new[] { "Injection", "Discharge", "m^3/day", "Instantaneous" }, WEL.TableFilters[0][1].Skip(7));
            // new String[4] holds four nulls, so these item columns are expected to stay unset.
            Assert.Equal(new String[4], WEL.TableFilters[1][0].Skip(7)); //ITEM_NUMBERS past the item count
            Assert.Equal(new String[4], WEL.TableFilters[2][0].Skip(7)); //the dfs0 file is missing
        }

        [Fact]
        public void Write_CopyReadsBackAndNewFileHasTheEmptyLayout()
        {
            MIKESHE_WEL_file WEL = new MIKESHE_WEL_file();
            // With OkWriteTest set, reading must also leave sample.wel_writeTest.txt behind, and
            // reading that copy must give the same report.
            WEL.OkWriteTest = true;
            String s = WEL.Read(sData, "sample.wel", 10);
            Assert.Equal(s, new MIKESHE_WEL_file().Read(sData, "sample.wel_writeTest.txt", 10));

            MIKESHE_WEL_file Empty = new MIKESHE_WEL_file();
            Empty.FilePath = sData;
            // An object that never read anything writes only the bare section layout, indented
            // three spaces per level.
            Empty.Write();
            Assert.Equal(new[] { "[MAP]", "EndSect  // MAP", "[SOIL]", "EndSect  // SOIL", "[WEL_CFG]",
                "   [WELLDATA]", "   EndSect  // WELLDATA", "   [WELLFIELD]", "   EndSect  // WELLFIELD",
                "   [Foreground]", "   EndSect  // Foreground", "   [Background]", "   EndSect  // Background",
                "EndSect  // WEL_CFG" }, File.ReadAllLines(Path.Combine(sData, "empty.wel")));
        }

        /// <summary>
        /// Each case edits sample.wel and checks the message and OkRead. Errors in the section
        /// structure leave OkRead false, while a missing or unparsable keyword leaves it true. For
        /// example, "NoFilters = two" is parsed as NaN, which appears in the message.
        /// </summary>
        [Theory]
        [InlineData("[WELLFIELD]", "[WELLFIELDS]", false, "Error: The file does not seem to contain the basic structure of a MIKE SHE Well file.")]
        [InlineData("EndSect  // WEL_CFG", "", false, "Error: The file ends at line 99 inside Section [WEL_CFG], which starts at line 9.")]
        [InlineData("ID = 'W2'", "ID 'W2'", false, "Error: Line 43 in Section [WELLNO_2] is neither a section, a keyword line nor EndSect: ID 'W2'")]
        [InlineData("XCOR = 1000.5", "", true, "Error: Label 'XCOR' inside Section [WELLNO_1] not found in file.")]
        [InlineData("NoFilters = 2", "NoFilters = two", true, "Error: While trying to parse 'NoFilters = NaN' inside Section [FILTERDATA] inside Section [WELLNO_1]")]
        [InlineData("ITEM_NUMBERS = 2", "", true, "Error: Label 'ITEM_NUMBERS' inside Section [FILTERITEM_2] inside Section [WELLNO_1] not found in file.")]
        public void Read_ReportsBrokenFiles(String sFind, String sReplace, Boolean OkRead, String sMessage)
        {
            File.WriteAllText(Path.Combine(sData, "broken.wel"), File.ReadAllText(Path.Combine(sData, "sample.wel")).Replace(sFind, sReplace));
            MIKESHE_WEL_file WEL = new MIKESHE_WEL_file();
            Assert.Contains(sMessage, WEL.Read(sData, "broken.wel", 10));
            Assert.Equal(OkRead, WEL.OkRead);
        }

        [Fact]
        public void PFS_node_SplitsValuesOutsideQuotesAndPipes()
        {
            MIKE_PFS_node[] array = { new MIKE_PFS_node(0) };
            String sLabel = "";
            bool OkSub = false;
            long ilStart = 0, ilEnd = 0;
            // Commas inside '...' and |...| do not split a value, a // inside pipes is not a
            // comment, and the trailing // note is dropped. The quoted values are not numbers, so
            // their D cells are NaN.
            using (StreamReader sr = new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes("[S]\n k = 'a, b', |c,d//e|, 2.5 // note\nEndSect"))))
                Assert.Equal("", array[0].Read(sr, ref sLabel, ref OkSub, ref ilStart, ref ilEnd, 0, ref array));
            Assert.Equal(new[] { "'a, b'", "|c,d//e|", "2.5" }, array[0].ArrayValuesS[0]);
            Assert.Equal(new[] { double.NaN, double.NaN, 2.5 }, array[0].ArrayValuesD[0]);
        }

        [Fact]
        public void RelativePath_KeepsAbsolutePathsAndPipesOnRequest()
        {
            // The expected strings use '/' as the directory separator. A rooted path ignores the
            // base, and a relative one has its backslashes converted before it is joined.
            Assert.Equal("/data/pump.dfs0", RelativePath.CombineRelativePathDHI("/work", "|/data/pump.dfs0|", false));
            Assert.Equal("|/work/in/pump.dfs0|", RelativePath.CombineRelativePathDHI("/work", "|.\\in\\pump.dfs0|", true));
        }

        [Fact]
        public void ProgressBar_EndsFullAfterReadAndWrite()
        {
            MIKESHE_WEL_file WEL = new MIKESHE_WEL_file();
            WEL.OkToolStripProgressBar = true;
            WEL.ToolStripProgressBar1 = new ToolStripProgressBar();
            WEL.Read(sData, "sample.wel", 10);
            Assert.Equal(100, WEL.ToolStripProgressBar1.Value);
            // The bar is reset so that Write's own final value is checked.
            WEL.ToolStripProgressBar1.Value = 0;
            WEL.FileName = "bar.wel";
            WEL.Write();
            Assert.Equal(100, WEL.ToolStripProgressBar1.Value);
        }
    }
}
