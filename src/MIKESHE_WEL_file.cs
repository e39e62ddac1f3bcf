/*
 * Loads a MIKE SHE well file, stored in the PFS section format, into MIKE_PFS_node objects kept in
 * the flat WEL array, and flattens its well and filter data into string tables. Read parses the
 * file and checks for the WEL_CFG, WELLDATA and WELLFIELD sections. It then calls GetWELLFIELD
 * before GetWELLDATA, because each well row looks up its well-field name in the ID tables that
 * GetWELLFIELD fills. GetWELLDATA also opens the DFS0 header behind each filter's time series to
 * describe the referenced item. Problems are reported as text gathered in sMessages rather than
 * thrown, PrintWELLDATA renders the tables as comma-separated text, and Write saves WEL back
 * through the PFS writer.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;
using DHI.Generic.MikeZero; //for eumUnit and eumQuantity
using DHI.Generic.MikeZero.DFS; //for DFS0

namespace EvnoMex
{
    /// <summary>
    /// State is shared between calls: FileName and FilePath feed Read and Write, and the well
    /// tables are valid only after a Read in which OkRead came out true.
    /// </summary>
    class MIKESHE_WEL_file
    {
        public String FileName = "";
        public String FilePath = "";
        public Boolean OkRead;
        /// <summary>
        /// Read clears this text before parsing; Write only appends to it, so its return value
        /// still carries the messages from the last read.
        /// </summary>
        public String sMessages;

        /// <summary>
        /// Only set this to true after ToolStripProgressBar1 has been assigned, because the
        /// progress code dereferences the bar without a null check.
        /// </summary>
        public Boolean OkToolStripProgressBar;
        public System.Windows.Forms.ToolStripProgressBar ToolStripProgressBar1;

        /// <summary>
        /// When true, a successful Read immediately writes the parsed tree back to a copy of the
        /// file so the round trip can be inspected.
        /// </summary>
        public Boolean OkWriteTest;
        /// <summary>
        /// Nodes refer to their children by position in this array through SubNodeIndexes, so
        /// entries must not be reordered once the indexes are stored.
        /// </summary>
        public MIKE_PFS_node[] WEL; //.wel content by label, coming from the pfs file format

        /// <summary>
        /// One row per well, with columns in the order of TableWellsHeader; unread cells stay null.
        /// </summary>
        public String[][] TableWells;
        /// <summary>
        /// Stays -1 until GetWELLDATA finds a NoWells label; PrintWELLDATA then prints no rows.
        /// </summary>
        public int NoWells; //number of wells
        public String[] TableWellsHeader;

        /// <summary>
        /// Indexed as [well][filter][column], with columns in the order of TableFiltersHeader; a
        /// well without a FILTERDATA section keeps a null entry here.
        /// </summary>
        public String[][][] TableFilters; //etc filters, not necessarily equal number in each well
        /// <summary>
        /// Count parsed per well; it stays 0 when the count is missing or cannot be parsed, which
        /// keeps PrintWELLDATA from touching a null filter array.
        /// </summary>
        public int[] NoFilters;
        public String[] TableFiltersHeader;

        public int NoWellFields; //number of well fields
        public String[] WellFieldNames;
        /// <summary>
        /// Parallel to WellFieldNames: entry i of both comes from subsection WELLNO_(i+1) of
        /// WELLFIELD.
        /// </summary>
        public int[] WellFieldIDs;

        public MIKESHE_WEL_file()
        {
            FileName = "empty.wel";
            FilePath = "";
            OkRead = false;
            sMessages = "";
            OkToolStripProgressBar = false;
            ToolStripProgressBar1 = null;
            OkWriteTest = false;
            String[] RootLabels = { "MAP", "SOIL", "WEL_CFG" };
            String[] WEL_CFG_Labels = { "WELLDATA", "WELLFIELD", "Foreground", "Background" };

            // Default skeleton of 3 + 4 = 7 nodes: WEL_CFG lands at index 2 and its four children
            // at indexes 3 to 6.
            WEL = new MIKE_PFS_node[RootLabels.Length + WEL_CFG_Labels.Length];
            for (int i = 0; i < RootLabels.Length; ++i)
            {
                WEL[i] = new MIKE_PFS_node(i);
                WEL[i].Label = RootLabels[i];
                WEL[i].Level = 0;

                if (RootLabels[i].Equals("WEL_CFG", StringComparison.OrdinalIgnoreCase))
                {
                    for (int j = 0; j < WEL_CFG_Labels.Length; ++j)
                    {
                        // Children are stored after all root labels, e.g. j = 0 gives k = 3 for
                        // WELLDATA and j = 3 gives k = 6 for Background.
                        int k = RootLabels.Length + j;
                        WEL[k] = new MIKE_PFS_node(k);
                        WEL[k].Label = WEL_CFG_Labels[j];
                        WEL[k].Level = 1;
                        WEL[i].SubNodeIndexes.Add(k); //list of indexes                        
                    }
                }
            }
            NoWells = -1;
            TableWellsHeader = new string[] { "WellID", "X", "Y", "WellFiID", "WellFiNa", "NoFilters" };
            TableFiltersHeader = new string[] { "Top", "Bottom", "AbstrUsed", "AbstrRedF", "ConstantAb", "FileName", "ItemNo", "ItemName", "ItemQt", "ItemUnit", "ItemType" };

            NoWellFields = -1;            
        }

        public String Read(String sPath, String sFile, int NoWellsMax)
        {
            FileName = sFile;
            FilePath = sPath;
            return Read(NoWellsMax);
        }

        /// <summary>
        /// The result is the accumulated message text, and OkRead tells whether the basic structure
        /// was found; exceptions raised inside the try become a message.
        /// </summary>
        public String Read(int NoWellsMax)
        {
            // Path.Combine returns FileName unchanged when it is already rooted, so an absolute
            // FileName ignores FilePath.
            String sFullName = System.IO.Path.Combine(FilePath, FileName);

            long ilStartLine = 0;
            long ilEndLine = 0;

            // These lines sit before the try, so a null bar with the flag set throws to the caller
            // instead of becoming a message.
            if (OkToolStripProgressBar)
            {
                ToolStripProgressBar1.Maximum = 100;
                ToolStripProgressBar1.Value = 0;
            }

            String sCurrentLabel = "";
            bool OkIncludeSubLevels = false;

            // Replaces the default skeleton with three empty nodes; the ref WEL argument below
            // lets each node's Read enlarge the array with the sections it finds.
            WEL = new MIKE_PFS_node[3] { new MIKE_PFS_node(0), new MIKE_PFS_node(0), new MIKE_PFS_node(0) };
            sMessages = "";
            try
            {
                // With byte-order-mark detection on, a BOM in the file overrides Encoding.Default.
                using (System.IO.StreamReader sr = new System.IO.StreamReader(sFullName, Encoding.Default, true))
                {
                    // The loop condition reads WEL.Length on every pass, so if a node's Read
                    // replaces the array through ref with a longer one, the loop also visits the
                    // added entries.
                    for (int i = 0; i < WEL.Length; ++i) sMessages += WEL[i].Read(sr, ref sCurrentLabel, ref OkIncludeSubLevels, ref ilStartLine, ref ilEndLine, 0, ref WEL); //only the root node

                    sr.Close();
                }
                // Any text returned by the node parser counts as a failure, even when it is only a
                // warning.
                OkRead = sMessages.Length == 0;
                // When OkWriteTest is set, FileName gets the test suffix before Write and keeps it
                // afterwards, so a later call to Read(int) opens the test copy.
                if (OkRead)
                {
                    //writing test
                    if (OkWriteTest) { FileName += "_writeTest.txt"; Write(); }

                    //search some data
                    int NoWEL_CFG_Sections = 0;
                    int NoWELLDATA_Sections = 0;
                    int NoWELLFIELD_Sections = 0;

                    // The nodes are scanned in array order and the search stops at the first index
                    // where each of the three labels has been seen exactly once; sections after
                    // that point are not counted.
                    for (int i = 0; i < WEL.Length; ++i)
                    {
                        if (WEL[i].Label.Equals("WEL_CFG", StringComparison.OrdinalIgnoreCase)) ++NoWEL_CFG_Sections;
                        if (WEL[i].Label.Equals("WELLDATA", StringComparison.OrdinalIgnoreCase)) ++NoWELLDATA_Sections;
                        if (WEL[i].Label.Equals("WELLFIELD", StringComparison.OrdinalIgnoreCase)) ++NoWELLFIELD_Sections;
                        // OkRead is recomputed on every pass, so after the loop it holds the
                        // result for the last index examined.
                        OkRead = NoWEL_CFG_Sections == 1 && NoWELLDATA_Sections == 1 && NoWELLFIELD_Sections == 1;
                        if (OkRead) i = WEL.Length; //quit loop
                    }
                    if (OkRead)
                    {
                        // Must run before GetWELLDATA: the well-field name column is filled
                        // through GetWellFieldNameFromID, which reads the ID and name arrays built
                        // here.
                        String s = GetWELLFIELD();
                        if (s.Length > 0)
                        {
                            if (sMessages.Length > 0) sMessages += Environment.NewLine;
                            sMessages += s;
                        }

                        // GetWELLDATA returns a non-empty summary such as "NoWells= 12" even on
                        // success, so a line is always added once the label is found.
                        s = GetWELLDATA();                        
                        if (s.Length > 0) sMessages += Environment.NewLine + s;
                        // The table preview is appended even when the sections above reported
                        // errors, so partly filled rows show up with empty cells.
                        sMessages += Environment.NewLine + PrintWELLDATA(NoWellsMax);

                        if (OkToolStripProgressBar) ToolStripProgressBar1.Value = ToolStripProgressBar1.Maximum;
                    }
                    else sMessages += Environment.NewLine + "Error: The file does not seem to contain the basic structure of a MIKE SHE Well file.";
                }
            }
            catch (Exception e)
            {
                // Only the exception message is kept; tables filled before the failure stay in
                // their partial state.
                sMessages += Environment.NewLine + "  Error while reading the file. " + e.Message;
            }
            return sMessages;
        }


        /// <summary>
        /// Writes the whole WEL array, including any sections the node parser added, to FilePath
        /// and FileName through MIKE_PFS_node.WriteArray.
        /// </summary>
        public String Write()
        {
            if (OkToolStripProgressBar)
            {
                ToolStripProgressBar1.Maximum = 100;
                ToolStripProgressBar1.Value = 0;
            }
            try
            {
                // A false result and a thrown exception both lead only to an appended message; the
                // bar is not advanced in either case.
                if (MIKE_PFS_node.WriteArray(WEL, FilePath, FileName))
                {
                    if (OkToolStripProgressBar) ToolStripProgressBar1.Value = ToolStripProgressBar1.Maximum;
                }
                else
                {
                    sMessages += System.Environment.NewLine + "  Error while writing the file.";
                }
            }
            catch (Exception e)
            {
                sMessages += System.Environment.NewLine + "  Error while writing the file. " + e.Message;
            }
            return sMessages;
        }

        /// <summary>
        /// Returns the first node whose label matches, or -1 when the label is absent, as the
        /// callers below expect.
        /// </summary>
        public int GetNodeIndex(String label)
        {
            return MIKE_PFS_node.GetNodeFirstIndex(WEL, label);
        }

        /// <summary>
        /// Fills WellFieldNames and WellFieldIDs from the WELLFIELD section and returns a summary
        /// line followed by one error line per missing item.
        /// </summary>
        public string GetWELLFIELD()
        {
            String sMess = "";
            // Reset first, so a failed read leaves -1 and no stale count from a previous file.
            NoWellFields = -1;

            int N = GetNodeIndex("WELLFIELD");
            if (N != -1)
            {
                int n = WEL[N].GetLabelFirstIndex("NoWellFields");
                if (n != -1 && WEL[N].ArrayValuesCount[n] > 0)
                {
                    // The count is stored as a number and cast to int, so 3.0 becomes 3 and a
                    // fractional value is truncated toward zero.
                    NoWellFields = (int)WEL[N].ArrayValuesD[n][0];
                    sMess = "In Section [WELLFIELD], NoWellFields= " + NoWellFields.ToString("0");
                    if (NoWellFields > 0)
                    {
                        WellFieldNames = new String[NoWellFields];
                        WellFieldIDs = new int[NoWellFields];

                        for (int i = 0; i < NoWellFields; ++i)
                        {
                            // Subsections are numbered from 1 in the file, so index i = 0 looks up
                            // WELLNO_1.
                            String s = "WELLNO_" + (i + 1);                            
                            int v = WEL[N].GetSubNodeFirstIndex(WEL, s);
                            if (v != -1)
                            {
                                int a = WEL[v].GetLabelFirstIndex("WellFieldName");
                                // Missing labels leave the defaults in place, a null name or an ID
                                // of 0, and reading continues with the next field.
                                if (a != -1) WellFieldNames[i] = WEL[v].ArrayValuesS[a][0];
                                else sMess += Environment.NewLine + "Error: Label 'WellFieldName' inside Section [" + s + "] not found in file.";
                                int b = WEL[v].GetLabelFirstIndex("WellFieldID");
                                if (b != -1) WellFieldIDs[i] = (int)WEL[v].ArrayValuesD[b][0];
                                else sMess += Environment.NewLine + "Error: Label 'WellFieldID' inside Section [" + s + "] not found in file.";

                            }
                            else sMess += Environment.NewLine + "Error: Section [" + s + "] not found in file.";
                        }
                    }
                    else sMess += Environment.NewLine + "Error: Number of well fields must be positive. Reading WELLFIELD section aborted." + NoWellFields.ToString("0");
                }
                else sMess = "Error: Label NoWellFields in Section [WELLFIELD] not found in file.";
            }
            else sMess = "Error: Section [WELLFIELD] not found in file.";
            return sMess;
        }

        /// <summary>
        /// Returns an empty string when the ID tables were never built or when no field has this
        /// ID; with duplicate IDs the first match wins.
        /// </summary>
        public string GetWellFieldNameFromID(int ID)
        {
            String s = "";
            if (WellFieldIDs != null)
            {
                // A result of -1 is treated as "not found".
                int i = Math1D.FindFirstIndex(WellFieldIDs, ID);
                s = (i == -1 ? "" : WellFieldNames[i]);
            }
            return s;
        }

        /// <summary>
        /// Builds TableWells, TableFilters and NoFilters from the WELLDATA section, one error line
        /// per missing label or section, and returns them after a leading summary line.
        /// </summary>
        public string GetWELLDATA()
        {
            String sMess = "";
            NoWells = -1;

            int N = GetNodeIndex("WELLDATA");
            if (N != -1)
            {
                int n = WEL[N].GetLabelFirstIndex("NoWells");
                if (n != -1 && WEL[N].ArrayValuesCount[n] > 0)
                {
                    NoWells = (int)WEL[N].ArrayValuesD[n][0];
                    sMess = "In Section [WELLDATA], NoWells= " + NoWells.ToString("0");
                    if (NoWells > 0)
                    {
                        // All three arrays are reallocated for each read, so rows from a
                        // previously loaded file never survive.
                        TableWells = new string[NoWells][];
                        TableFilters = new string[NoWells][][];
                        NoFilters = new int[NoWells];
     
                        for (int i = 0; i < NoWells; ++i)
                        {
                            TableWells[i] = new string[TableWellsHeader.Length];
                            
                            String s = "WELLNO_" + (i + 1);
                            // Each well's subsection, and the FILTERDATA and FILTERITEM nodes
                            // below it, is found among the children of its parent node, so
                            // identically named sections in other wells do not interfere.
                            int v = WEL[N].GetSubNodeFirstIndex(WEL, s);
                            if (v != -1)
                            {
                                int a = WEL[v].GetLabelFirstIndex("ID");
                                if (a != -1) TableWells[i][0] = WEL[v].ArrayValuesS[a][0];
                                else sMess += Environment.NewLine + "Error: Label 'ID' inside Section [" + s + "] not found in file.";
                                int b = WEL[v].GetLabelFirstIndex("XCOR");
                                // Coordinates keep at most three decimals, e.g. 512345.6789
                                // becomes "512345.679" and 100.0 becomes "100".
                                if (b != -1) TableWells[i][1] = WEL[v].ArrayValuesD[b][0].ToString("0.###");
                                else sMess += Environment.NewLine + "Error: Label 'XCOR' inside Section [" + s + "] not found in file.";
                                int c = WEL[v].GetLabelFirstIndex("YCOR");
                                if (c != -1) TableWells[i][2] = WEL[v].ArrayValuesD[c][0].ToString("0.###");
                                else sMess += Environment.NewLine + "Error: Label 'YCOR' inside Section [" + s + "] not found in file.";
                                int d = WEL[v].GetLabelFirstIndex("WELL_FIELD_ID");
                                if (d != -1)
                                {
                                    // The field ID is truncated to int and reused both as the text
                                    // in column 3 and as the lookup key for the name in column 4.
                                    int j = (int)WEL[v].ArrayValuesD[d][0];
                                    TableWells[i][3] = j.ToString("0");
                                    TableWells[i][4] = GetWellFieldNameFromID(j);
                                }
                                else sMess += Environment.NewLine + "Error: Label 'WELL_FIELD_ID' inside Section [" + s + "] not found in file.";

                                // Without FILTERDATA the well keeps NoFilters 0 and a null entry
                                // in TableFilters.
                                int u = WEL[v].GetSubNodeFirstIndex(WEL, "FILTERDATA");
                                if (u != -1)
                                {
                                    int e = WEL[u].GetLabelFirstIndex("NoFilters");
                                    if (e != -1)
                                    {
                                        // The count is first written as text with "0" formatting,
                                        // e.g. 2.0 becomes "2", so it can be shown in the table.
                                        TableWells[i][5] = WEL[u].ArrayValuesD[e][0].ToString("0");

                                        // Parsing the text back gives the integer count; if it
                                        // fails, TryParse leaves NoFilters[i] at 0 and no filter
                                        // rows are created.
                                        if (int.TryParse(TableWells[i][5], out NoFilters[i]))
                                        {

                                            // Rows are allocated for every announced filter even
                                            // when a FILTERITEM section is missing, so such a row
                                            // remains all null.
                                            TableFilters[i] = new string[NoFilters[i]][];
                                            for (int j = 0; j < NoFilters[i]; ++j)
                                            {
                                                TableFilters[i][j] = new string[TableFiltersHeader.Length];
                                                String sFilterI = "FILTERITEM_" + (j + 1);                                                
                                                int t = WEL[u].GetSubNodeFirstIndex(WEL, sFilterI);
                                                if (t != -1)
                                                {
                                                    int Q;
                                                    Q = WEL[t].GetLabelFirstIndex("Top");
                                                    if (Q  != -1) TableFilters[i][j][0] = WEL[t].ArrayValuesD[Q][0].ToString("0.###");
                                                    else sMess += Environment.NewLine + "Error: Label 'Top' inside Section [" + sFilterI + "] inside Section [" + s + "] not found in file.";

                                                    Q = WEL[t].GetLabelFirstIndex("Bottom");
                                                    if (Q != -1) TableFilters[i][j][1] = WEL[t].ArrayValuesD[Q][0].ToString("0.###");
                                                    else sMess += Environment.NewLine + "Error: Label 'Bottom' inside Section [" + sFilterI + "] inside Section [" + s + "] not found in file.";

                                                    Q = WEL[t].GetLabelFirstIndex("AbstrUsed");
                                                    if (Q != -1) TableFilters[i][j][2] = WEL[t].ArrayValuesD[Q][0].ToString("0");
                                                    else sMess += Environment.NewLine + "Error: Label 'AbstrUsed' inside Section [" + sFilterI + "] inside Section [" + s + "] not found in file.";

                                                    Q = WEL[t].GetLabelFirstIndex("AbstrRedFactor");
                                                    // Up to ten decimals are kept so small reduction
                                                    // factors and rates are not rounded to zero.
                                                    if (Q != -1) TableFilters[i][j][3] = WEL[t].ArrayValuesD[Q][0].ToString("0.##########");
                                                    else sMess += Environment.NewLine + "Error: Label 'AbstrRedFactor' inside Section [" + sFilterI + "] inside Section [" + s + "] not found in file.";

                                                    // ConstantAbstraction is optional: unlike the other
                                                    // labels, a missing value adds no error and leaves
                                                    // column 4 empty.
                                                    Q = WEL[t].GetLabelFirstIndex("ConstantAbstraction");
                                                    if (Q != -1) TableFilters[i][j][4] = WEL[t].ArrayValuesD[Q][0].ToString("0.##########");

                                                    int k = WEL[t].GetSubNodeFirstIndex(WEL, "TIME_SERIES_FILE");
                                                    if (k != -1)
                                                    {
                                                        int l = WEL[k].GetLabelFirstIndex("FILE_NAME");
                                                        if (l != -1) TableFilters[i][j][5] = WEL[k].ArrayValuesS[l][0];
                                                        else sMess += Environment.NewLine + "Error: Label 'FILE_NAME' inside Section [" + sFilterI + "] inside Section [" + s + "] not found in file.";

                                                        int m = WEL[k].GetLabelFirstIndex("ITEM_NUMBERS");
                                                        if (m != -1) TableFilters[i][j][6] = WEL[k].ArrayValuesD[m][0].ToString("0");
                                                        else sMess += Environment.NewLine + "Error: Label 'ITEM_NUMBERS' inside Section [" + sFilterI + "] inside Section [" + s + "] not found in file.";

                                                        // The DFS0 header is opened only when both the file
                                                        // name and the item number were found.
                                                        if (!String.IsNullOrEmpty(TableFilters[i][j][5]) && !String.IsNullOrEmpty(TableFilters[i][j][6]))
                                                        {
                                                            //some file reads
                                                            DFS0_2016r DFS0 = new DFS0_2016r();
                                                            // The file name in the well file may be relative, so
                                                            // it is resolved against the well file's own folder
                                                            // before being split into folder and name for the
                                                            // reader.
                                                            string sFile = RelativePath.CombineRelativePathDHI(FilePath, TableFilters[i][j][5], false);                                                            
                                                            DFS0.FileName = System.IO.Path.GetFileName(sFile);
                                                            DFS0.FilePath = System.IO.Path.GetDirectoryName(sFile);
                                                            DFS0.ReadHeader(true);

                                                            if (DFS0.OkHeader)
                                                            {
                                                                int nTS = -1;
                                                                int.TryParse(TableFilters[i][j][6], out nTS);
                                                                // Item numbers in the well file start at 1, so only
                                                                // 1 to nI is accepted; e.g. ITEM_NUMBERS = 2 with nI
                                                                // = 3 reads index 1. Out-of-range numbers leave
                                                                // columns 7 to 10 empty without a message.
                                                                if (0 < nTS && nTS <= DFS0.nI)
                                                                {
                                                                    nTS--; //Mike zero indexing
                                                                    TableFilters[i][j][7] = DFS0.NameI[nTS];
                                                                    TableFilters[i][j][8] = DFS0.QuantityI[nTS].ItemDescription;
                                                                    TableFilters[i][j][9] = DFS0.QuantityI[nTS].UnitDescription;
                                                                    TableFilters[i][j][10] = DFS0.DataValueTypeI[nTS].ToString();
                                                                }
                                                            }
                                                        }

                                                    }
                                                    else sMess += Environment.NewLine + "Error: Section [TIME_SERIES_FILE] inside Section [" + sFilterI + "] inside Section [" + s + "] not found in file.";

                                                }
                                            }
                                        }
                                        else sMess += Environment.NewLine + "Error: While trying to parse 'NoFilters = "+ TableWells[i][5]+"' inside Section [FILTERDATA] inside Section [" + s + "] not found in file.";
                                    }
                                    else sMess += Environment.NewLine + "Error: Label 'NoFilters' inside Section [FILTERDATA] inside Section [" + s + "] not found in file.";

                                }
                                else sMess += Environment.NewLine + "Error: Section [FILTERDATA] inside Section [" + s + "] not found in file.";

                            }
                            else sMess += Environment.NewLine + "Error: Section [" + s + "] not found in file.";
                        }
                    }
                    else sMess += Environment.NewLine + "Error: Number of wells must be positive. Reading WELLDATA section aborted." + NoWells.ToString("0");
                }
                else sMess = "Error: Label NoWells in Section [WELLDATA] not found in file.";
            }
            else sMess = "Error: Section [WELLDATA] not found in file.";
            return sMess;
            
        }

        /// <summary>
        /// Renders the tables as comma-separated text: one header row, then one row per well with
        /// its filter columns appended after the well columns.
        /// </summary>
        public string PrintWELLDATA(int NoWellsMax)
        {
            String sMess = Math1D.ToStringA(TableWellsHeader, ",");
            // The filter header block is repeated as many times as the largest filter count over
            // all wells, so wells with fewer filters produce shorter rows than the header.
            for (int j = 0; NoFilters != null && j < Enumerable.Max(NoFilters); ++j) sMess += "," + Math1D.ToStringA(TableFiltersHeader, ",");

            for (int i = 0; i < NoWells; ++i)
            {
                // Only the first NoWellsMax wells are written out in full.
                if (i < NoWellsMax)
                {
                    sMess += Environment.NewLine + Math1D.ToStringA(TableWells[i], ",");
                    for (int j = 0; j < NoFilters[i]; ++j) sMess += "," + Math1D.ToStringA(TableFilters[i][j], ",");
                }
                else
                {
                    // Every well beyond the limit adds its own "..." line, e.g. NoWells = 5 with
                    // NoWellsMax = 3 gives three data rows followed by two "..." lines.
                    sMess += Environment.NewLine + "...";
                }
            }
            return sMess;
        }



    }
}
