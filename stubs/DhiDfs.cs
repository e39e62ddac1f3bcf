// Stand-in for DHI's DFS and EUM libraries (namespaces DHI.Generic.MikeZero and
// DHI.Generic.MikeZero.DFS), which no registry here serves. It holds only the members that
// DFS0_2016r and MIKESHE_WEL_file call. A real .dfs0 is binary; this stand-in reads a text file in
// its place, one item a line: name;item description;unit description;value type, for example
//   Pumping;Pumping Rate;m^3/s;MeanStepBackward
using System;
using System.Collections.Generic;
using System.IO;

namespace DHI.Generic.MikeZero
{
    public class eumQuantity
    {
        public String ItemDescription { get; private set; }
        public String UnitDescription { get; private set; }

        public eumQuantity(String sItemDescription, String sUnitDescription)
        {
            ItemDescription = sItemDescription;
            UnitDescription = sUnitDescription;
        }
    }
}

namespace DHI.Generic.MikeZero.DFS
{
    public enum DataValueType { Instantaneous, Accumulated, StepAccumulated, MeanStepBackward, MeanStepForward }

    public class DfsItemInfo
    {
        public String Name;
        public eumQuantity Quantity;
        public DataValueType ValueType;
    }

    public interface IDfsFile
    {
        IList<DfsItemInfo> ItemInfo { get; }
        void Close();
    }

    public static class DfsFileFactory
    {
        public static IDfsFile DfsGenericOpen(String sFileName)
        {
            TextDfsFile file = new TextDfsFile();
            foreach (String sLine in File.ReadAllLines(sFileName))
            {
                if (sLine.Trim().Length == 0) continue;
                String[] s = sLine.Split(';');
                if (s.Length != 4) throw new FormatException("Not an item line: " + sLine);
                file.ItemInfo.Add(new DfsItemInfo
                {
                    Name = s[0].Trim(),
                    Quantity = new eumQuantity(s[1].Trim(), s[2].Trim()),
                    ValueType = (DataValueType)Enum.Parse(typeof(DataValueType), s[3].Trim())
                });
            }
            return file;
        }

        class TextDfsFile : IDfsFile
        {
            List<DfsItemInfo> Items = new List<DfsItemInfo>();
            public IList<DfsItemInfo> ItemInfo { get { return Items; } }
            public void Close() { } //the whole file was read on opening
        }
    }
}
