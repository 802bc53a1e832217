/*
 * Maps an old profession id to a replacement id through a fixed table indexed by the old id. A
 * null entry, or an id past the table's end, means the id has no replacement, and the caller
 * leaves it as it is.
 */
using System;

namespace RenewProfessionList
{
    class Redirect
    {
        /// <summary>
        /// Entry i holds the replacement for id i, and the trailing comments give the index. Some
        /// entries map an id to itself, such as 11, and chains exist, so applying the table a
        /// second time would change values again: 23 goes to 24, and 24 goes to 52.
        /// </summary>
        private static readonly long?[] Array = new long?[] { null, //0
                                                                5, //1
                                                                null, //2
                                                                null, //3
                                                                null, //4
                                                                2, //5
                                                                null, //6
                                                                null, //7
                                                                4, //8
                                                                7, //9
                                                                null, //10
                                                                11, //11
                                                                11, //12
                                                                null, //13
                                                                12, //14
                                                                null, //15
                                                                15, //16
                                                                null, //17
                                                                12, //18
                                                                6, //19
                                                                11, //20
                                                                8, //21
                                                                9, //22
                                                                24, //23
                                                                52, //24
                                                                17, //25
                                                                46, //26
                                                                null, //27
                                                                null, //28
                                                              };

        /// <summary>
        /// Looks the id up by index: Value(9) gives 7, Value(2) gives null, and Value(40) gives
        /// null because the table has 29 entries.
        /// </summary>
        public static long? Value(long value)
        {
            return Array.Length > value ? Array[value] : null;
        }
    }
}
