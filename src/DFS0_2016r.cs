using System;
using System.IO;
using DHI.Generic.MikeZero; //for eumQuantity
using DHI.Generic.MikeZero.DFS; //for DFS0

namespace EvnoMex
{
    class DFS0_2016r
    {
        public String FileName = "";
        public String FilePath = "";
        public Boolean OkHeader;

        public int nI; //number of items
        public String[] NameI;
        public eumQuantity[] QuantityI;
        public DataValueType[] DataValueTypeI;

        IDfsFile DfsFile; //stays open after ReadHeader(false)

        public void ReadHeader(Boolean OkClose)
        {
            // A file that cannot be opened leaves OkHeader false.
            OkHeader = false;
            try
            {
                DfsFile = DfsFileFactory.DfsGenericOpen(Path.Combine(FilePath, FileName));
                // A file with no items gives empty arrays and still sets OkHeader.
                nI = DfsFile.ItemInfo.Count;
                NameI = new String[nI];
                QuantityI = new eumQuantity[nI];
                DataValueTypeI = new DataValueType[nI];
                for (int i = 0; i < nI; ++i)
                {
                    NameI[i] = DfsFile.ItemInfo[i].Name;
                    QuantityI[i] = DfsFile.ItemInfo[i].Quantity;
                    DataValueTypeI[i] = DfsFile.ItemInfo[i].ValueType;
                }
                if (OkClose) DfsFile.Close();
                // OkHeader is set only after every item is copied, so a throw midway leaves it
                // false with the arrays partly filled.
                OkHeader = true;
            }
            catch (Exception)
            {
                //OkHeader stays false, and the caller leaves the item columns empty
            }
        }
    }
}
