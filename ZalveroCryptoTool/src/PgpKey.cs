/*
 * Pairs a key's file name with the text shown for it.
 */
using System;

namespace Zalvero.CryptoTool
{
    public class PgpKey
    {
        public String FileName { get; set; }
        public String DisplayName { get; set; }
    }
}
