using System;

namespace EvnoMex
{
    class Math1D
    {
        public static int FindFirstIndex(int[] A, int Value)
        {
            // Returns the first index holding Value, or -1 when there is none.
            return Array.IndexOf(A, Value);
        }

        public static String ToStringA(String[] A, String sSeparator)
        {
            // A null cell is written as an empty one, so a row keeps all its columns.
            return String.Join(sSeparator, A);
        }
    }
}
