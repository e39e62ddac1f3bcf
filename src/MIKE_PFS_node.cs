using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace EvnoMex
{
    class MIKE_PFS_node
    {
        public String Label; //section name, as in [Label]
        public int Level; //0 for a root section
        public List<int> SubNodeIndexes; //indexes of the sub-sections in the node array

        // One entry per keyword line 'key = value1, value2, ...', in file order.
        public List<String> ArrayLabels;
        public List<int> ArrayValuesCount;
        public List<String[]> ArrayValuesS; //values as written, quotes and pipes kept
        public List<double[]> ArrayValuesD; //values as numbers, NaN where a value is not one

        public MIKE_PFS_node(int Index)
        {
            // Index is the node's place in the array. The array keeps it, so it is not stored.
            Label = "";
            Level = 0;
            SubNodeIndexes = new List<int>();
            ArrayLabels = new List<String>();
            ArrayValuesCount = new List<int>();
            ArrayValuesS = new List<String[]>();
            ArrayValuesD = new List<double[]>();
        }

        public int GetLabelFirstIndex(String sLabel)
        {
            return ArrayLabels.FindIndex(s => s.Equals(sLabel, StringComparison.OrdinalIgnoreCase));
        }

        public int GetSubNodeFirstIndex(MIKE_PFS_node[] array, String sLabel)
        {
            // Returns the array index of the first sub-section with this label, or -1.
            foreach (int k in SubNodeIndexes) if (array[k].Label.Equals(sLabel, StringComparison.OrdinalIgnoreCase)) return k;
            return -1;
        }

        public static int GetNodeFirstIndex(MIKE_PFS_node[] array, String sLabel)
        {
            return Array.FindIndex(array, node => node.Label.Equals(sLabel, StringComparison.OrdinalIgnoreCase));
        }

        public String Read(StreamReader sr, ref String sCurrentLabel, ref bool OkIncludeSubLevels, ref long ilStartLine, ref long ilEndLine, int Level, ref MIKE_PFS_node[] array)
        {
            String sLine;
            // A parent that has already read the [Sub] line hands its label over in sCurrentLabel.
            // Otherwise blank and comment lines are skipped up to the next [Label].
            while (sCurrentLabel.Length == 0)
            {
                sLine = sr.ReadLine();
                // At the end of the file before any section the node stays as it is.
                if (sLine == null) return "";
                ++ilEndLine;
                sLine = SplitValues(sLine, false)[0].Trim();
                if (sLine.StartsWith("[") && sLine.EndsWith("]")) sCurrentLabel = sLine.Substring(1, sLine.Length - 2);
                else if (sLine.Length > 0) return "Error: Line " + ilEndLine + " should open a section [Label]: " + sLine;
            }
            Label = sCurrentLabel;
            sCurrentLabel = "";
            this.Level = Level;
            ilStartLine = ilEndLine;
            long ilSectionLine = ilStartLine; //the sub-sections move ilStartLine on

            while ((sLine = sr.ReadLine()) != null)
            {
                ++ilEndLine;
                String s = SplitValues(sLine, false)[0].Trim();
                if (s.Length == 0) continue;
                int e = s.IndexOf('=');
                if (s.Equals("EndSect", StringComparison.OrdinalIgnoreCase))
                {
                    OkIncludeSubLevels = SubNodeIndexes.Count > 0;
                    return "";
                }
                if (s.StartsWith("[") && s.EndsWith("]"))
                {
                    // A sub-section becomes a new node at the end of the array.
                    sCurrentLabel = s.Substring(1, s.Length - 2);
                    int k = array.Length;
                    Array.Resize(ref array, k + 1);
                    array[k] = new MIKE_PFS_node(k);
                    SubNodeIndexes.Add(k);
                    String sMess = array[k].Read(sr, ref sCurrentLabel, ref OkIncludeSubLevels, ref ilStartLine, ref ilEndLine, Level + 1, ref array);
                    if (sMess.Length > 0) return sMess;
                }
                else if (e > 0)
                {
                    ArrayLabels.Add(s.Substring(0, e).Trim());
                    String sValues = s.Substring(e + 1).Trim();
                    String[] values = sValues.Length == 0 ? new String[0] : SplitValues(sValues, true);
                    double[] D = new double[values.Length];
                    for (int i = 0; i < values.Length; ++i)
                    {
                        values[i] = values[i].Trim();
                        if (!double.TryParse(values[i], NumberStyles.Float, CultureInfo.InvariantCulture, out D[i])) D[i] = double.NaN;
                    }
                    ArrayValuesCount.Add(values.Length);
                    ArrayValuesS.Add(values);
                    ArrayValuesD.Add(D);
                }
                else return "Error: Line " + ilEndLine + " in Section [" + Label + "] is neither a section, a keyword line nor EndSect: " + s;
            }
            return "Error: The file ends at line " + ilEndLine + " inside Section [" + Label + "], which starts at line " + ilSectionLine + ".";
        }

        static String[] SplitValues(String sLine, Boolean OkCommas)
        {
            // Outside '...' and |...|, a // starts a comment and, when OkCommas is set, a comma
            // ends a value. Without OkCommas the first cell holds the line without its comment.
            List<String> values = new List<String>();
            char cQuote = ' ';
            int iStart = 0;
            for (int i = 0; i < sLine.Length; ++i)
            {
                char c = sLine[i];
                if (cQuote != ' ') { if (c == cQuote) cQuote = ' '; }
                else if (c == '\'' || c == '|') cQuote = c;
                else if (c == '/' && i + 1 < sLine.Length && sLine[i + 1] == '/') { values.Add(sLine.Substring(iStart, i - iStart)); return values.ToArray(); }
                else if (c == ',' && OkCommas) { values.Add(sLine.Substring(iStart, i - iStart)); iStart = i + 1; }
            }
            values.Add(sLine.Substring(iStart));
            return values.ToArray();
        }

        public static Boolean WriteArray(MIKE_PFS_node[] array, String sPath, String sFileName)
        {
            using (StreamWriter sw = new StreamWriter(Path.Combine(sPath, sFileName), false, Encoding.Default))
            {
                // A root that was never read has no label and is not written.
                for (int i = 0; i < array.Length; ++i) if (array[i].Level == 0 && array[i].Label.Length > 0) WriteNode(sw, array, i);
            }
            return true;
        }

        static void WriteNode(StreamWriter sw, MIKE_PFS_node[] array, int i)
        {
            MIKE_PFS_node node = array[i];
            String sIndent = new String(' ', 3 * node.Level);
            sw.WriteLine(sIndent + "[" + node.Label + "]");
            for (int n = 0; n < node.ArrayLabels.Count; ++n) sw.WriteLine(sIndent + "   " + node.ArrayLabels[n] + " = " + String.Join(", ", node.ArrayValuesS[n]));
            foreach (int k in node.SubNodeIndexes) WriteNode(sw, array, k);
            sw.WriteLine(sIndent + "EndSect  // " + node.Label);
        }
    }
}
