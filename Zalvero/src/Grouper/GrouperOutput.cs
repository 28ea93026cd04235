/*
 * Holds one grouper result as a fixed set of strings and five typed result lists, all set once in
 * a constructor. The shorter public constructors fill their missing arguments with "" or empty
 * sequences and chain down to the full form, which stores the strings as given and copies the
 * sequences into private lists. Byte properties parse chosen string fields when they are read.
 * Serialization writes and reads only the strings, so a deserialized instance has empty lists.
 * Equals and GetHashCode use the same 21 strings, so two instances that differ only in their lists
 * compare equal and hash alike.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Zalvero.Grouper
{
    /// <summary>
    /// Immutable grouper result: scalar strings plus per-code result lists. Only the string fields
    /// take part in serialization and equality.
    /// </summary>
    [Serializable]
    [ImmutableObject(true)]
    public sealed class GrouperOutput : ISerializable, IEquatable<GrouperOutput>
    {
        /// <summary>
        /// Backing lists for the five accessor methods. They are readonly and are filled once, by
        /// the full constructor or by the deserialization constructor, which sets them to new empty
        /// lists.
        /// </summary>
        private readonly List<DiagnoseGrouperOutput> _gdxList;
        private readonly List<ProzedurGrouperOutput> _gsrgList;
        private readonly List<AbteilungGrouperOutput> _gdeptList;
        private readonly List<TagesentgeltGrouperOutput> _drList;
        private readonly List<ThresholdGrouperOutput> _trList;

        /// <summary>
        /// Shortest form. Gaged, Gsep3, GDept and GLeave become "", and all result lists are empty.
        /// </summary>
        public GrouperOutput(
            string drg, string mdc, string pccl, string gst, string glos, string ghmv,
            string gagey, string gpdx, string gadmw, string gsep, string gmhls, string gsdf, string gsex, string gdx,
            string gsrg, string gEntry, string gAdmMode)
            : this(drg, mdc, pccl, gst, glos, ghmv, gagey, "", gpdx, gadmw, gsep, gmhls, gsdf, gsex, gdx, gsrg, "", gEntry, gAdmMode, "", Enumerable.Empty<DiagnoseGrouperOutput>(), Enumerable.Empty<ProzedurGrouperOutput>(), Enumerable.Empty<AbteilungGrouperOutput>(), Enumerable.Empty<TagesentgeltGrouperOutput>())
        { }

        /// <summary>
        /// Same as the full form, but without threshold values and with Gsep3 set to "".
        /// </summary>
        public GrouperOutput(
            string drg, string mdc, string pccl, string gst, string glos, string ghmv,
            string gagey, string gaged, string gpdx, string gadmw, string gsep, string gmhls, string gsdf, string gsex, 
            string gdx,
            string gsrg, string gdept, string gEntry, string gAdmMode, string gLeave,
            IEnumerable<DiagnoseGrouperOutput> gdxList, IEnumerable<ProzedurGrouperOutput> gsrgList,
            IEnumerable<AbteilungGrouperOutput> gdeptList, IEnumerable<TagesentgeltGrouperOutput> drList)
            : this(drg, mdc, pccl, gst, glos, ghmv, gagey, gaged, gpdx, gadmw, gsep, gmhls, gsdf, gsex, gdx, gsrg, gdept, gEntry, gAdmMode, gLeave, gdxList, gsrgList, gdeptList, drList, Enumerable.Empty<ThresholdGrouperOutput>())
        { }

        /// <summary>
        /// Gsep3 is passed on as "".
        /// </summary>
        public GrouperOutput(
            string drg, string mdc, string pccl, string gst, string glos, string ghmv,
            string gagey, string gaged, string gpdx, string gadmw, string gsep, string gmhls, string gsdf, string gsex,
            string gdx,
            string gsrg, string gdept, string gEntry, string gAdmMode, string gLeave,
            IEnumerable<DiagnoseGrouperOutput> gdxList, IEnumerable<ProzedurGrouperOutput> gsrgList,
            IEnumerable<AbteilungGrouperOutput> gdeptList, IEnumerable<TagesentgeltGrouperOutput> drList,
            IEnumerable<ThresholdGrouperOutput> trList)
            : this(drg, mdc, pccl, gst, glos, ghmv,
               gagey, gaged, gpdx, gadmw, gsep, "", gmhls, gsdf, gsex, gdx, gsrg, gdept, gEntry, gAdmMode, gLeave, gdxList,
               gsrgList, gdeptList, drList, trList)
        {
        }

        /// <summary>
        /// Full form. All other constructors end here.
        /// </summary>
        public GrouperOutput(
            string drg, string mdc, string pccl, string gst, string glos, string ghmv,
            string gagey, string gaged, string gpdx, string gadmw, string gsep, string gsep3, string gmhls, string gsdf, string gsex,
            string gdx,
            string gsrg, string gdept, string gEntry, string gAdmMode, string gLeave,
            IEnumerable<DiagnoseGrouperOutput> gdxList, IEnumerable<ProzedurGrouperOutput> gsrgList,
            IEnumerable<AbteilungGrouperOutput> gdeptList, IEnumerable<TagesentgeltGrouperOutput> drList,
            IEnumerable<ThresholdGrouperOutput> trList)
        {
            // Strings are stored without checks, so null or "" is kept as is. A null field still
            // works with Equals, which matches it only against another null, and with GetHashCode,
            // where it counts as 0.
            Drg = drg;
            Mdc = mdc;
            Pccl = pccl;
            Gst = gst;
            Glos = glos;
            Ghmv = ghmv;
            Gagey = gagey;
            Gaged = gaged;
            Gpdx = gpdx;
            Gadmw = gadmw;
            Gsep = gsep;
            Gsep3 = gsep3;
            Gmhls = gmhls;
            Gsdf = gsdf;
            Gsex = gsex;
            Gdx = gdx;
            Gsrg = gsrg;
            GDept = gdept;
            GEntry = gEntry;
            GAdmMode = gAdmMode;
            GLeave = gLeave;

            // Each sequence is copied once, so later changes to the caller's collections do not
            // show here. A null sequence throws ArgumentNullException.
            _gdxList = gdxList.ToList();
            _gsrgList = gsrgList.ToList();
            _gdeptList = gdeptList.ToList();
            _drList = drList.ToList();
            _trList = trList.ToList();
        }

        /// <summary>
        /// Get-only auto-properties are assigned only in the two constructors, so their values
        /// cannot change after construction.
        /// </summary>
        public string Drg { get; }
        public string Mdc { get; }
        public string Pccl { get; }
        public string Gst { get; }
        public string Glos { get; }
        public string Ghmv { get; }
        /// <summary>
        /// Returns the same value as Gagey, so reading Gage and reading Gagey always agree.
        /// </summary>
        [Obsolete("Use Gagey and Gaged")]
        public string Gage => Gagey;
        public string Gagey { get; }
        public string Gaged { get; }
        public string Gpdx { get; }
        public string Gadmw { get; }
        public string Gsep { get; }
        public string Gsep3 { get; }
        public string Gmhls { get; }
        public string Gsdf { get; }
        public string Gsex { get; }
        public string Gdx { get; }
        public string Gsrg { get; }
        public string GDept { get; }
        public string GEntry { get; }
        public string GAdmMode { get; }
        public string GLeave { get; }

        /// <summary>
        /// Null, empty, non-numeric or out-of-range input gives 0. For example "07" gives 7, while
        /// "300" and "-1" give 0.
        /// </summary>
        private static byte ConvertToByte(string s)
        {
            // Returns before parsing, so null and "" give 0 without calling TryParse.
            if (string.IsNullOrEmpty(s)) return 0;
            byte result;
            // byte.TryParse uses the current culture's integer style, so surrounding whitespace
            // and a plus sign are accepted; for example " +12 " gives 12. A value above 255, such
            // as "256", fails the parse and gives 0.
            return byte.TryParse(s, out result) ? result : (byte)0;
        }

        [Obsolete("Use GageyByte and GagedByte")]
        public byte GageByte => ConvertToByte(Gagey);

        /// <summary>
        /// These properties parse on every read and cache nothing. A result of 0 can mean either a
        /// stored "0" or a value that could not be parsed.
        /// </summary>
        public byte GstByte => ConvertToByte(Gst);

        public byte PcclByte => ConvertToByte(Pccl);

        public byte GageyByte => ConvertToByte(Gagey);

        public byte GagedByte => ConvertToByte(Gaged);

        public byte GsexByte => ConvertToByte(Gsex);
        public byte GlosByte => ConvertToByte(Glos);
        public byte GsdfByte => ConvertToByte(Gsdf);
        public byte GsepByte => ConvertToByte(Gsep);
        public byte GhmvByte => ConvertToByte(Ghmv);
        public byte GpdxByte => ConvertToByte(Gpdx);
        public byte GEntryByte => ConvertToByte(GEntry);
        public byte GAdmModeByte => ConvertToByte(GAdmMode);

        /// <summary>
        /// Returns the list copied at construction, in the order the caller supplied.
        /// </summary>
        public IEnumerable<DiagnoseGrouperOutput> Diagnosen()
        {
            // The five accessor methods hand back the stored list itself rather than a new copy.
            // After a deserialization round trip they return empty sequences.
            return _gdxList;
        }

        public IEnumerable<ProzedurGrouperOutput> Prozeduren()
        {
            return _gsrgList;
        }

        public IEnumerable<AbteilungGrouperOutput> Abteilungen()
        {
            return _gdeptList;
        }

        public IEnumerable<TagesentgeltGrouperOutput> Tagesentgelte()
        {
            return _drList;
        }

        public IEnumerable<ThresholdGrouperOutput> ThresholdValues()
        {
            return _trList;
        }

        /// <summary>
        /// Keys must match GetObjectData exactly. Gagey travels under "GAGE". Only the string
        /// fields are read back.
        /// </summary>
        private GrouperOutput(SerializationInfo info, StreamingContext context)
        {
            // Each GetString call reads the key written by GetObjectData. If a key is absent from
            // the stream, SerializationInfo throws a SerializationException.
            Drg = info.GetString("DRG");
            Mdc = info.GetString("MDC");
            Pccl = info.GetString("PCCL");
            Gst = info.GetString("GST");
            Glos = info.GetString("GLOS");
            Ghmv = info.GetString("GHMV");
            // Reads "GAGE" into Gagey, mirroring GetObjectData. Renaming the key on only one side
            // would break reading of data written by the other side.
            Gagey = info.GetString("GAGE");
            Gaged = info.GetString("GAGED");
            Gpdx = info.GetString("GPDX");
            Gadmw = info.GetString("GADMW");
            Gsep = info.GetString("GSEP");
            Gsep3 = info.GetString("GSEP3");
            Gmhls = info.GetString("GMHLS");
            Gsdf = info.GetString("GSDF");
            Gsex = info.GetString("GSEX");
            Gdx = info.GetString("GDX");
            Gsrg = info.GetString("GSRG");
            GDept = info.GetString("GDEPT");
            GEntry = info.GetString("GENTRY");
            GAdmMode = info.GetString("GADMMODE");
            GLeave = info.GetString("GLEAVE");
            // The result lists are not in the stream, so they start empty. Assigning them here
            // keeps the accessor methods from returning null.
            _gdxList = new List<DiagnoseGrouperOutput>();
            _gsrgList = new List<ProzedurGrouperOutput>();
            _gdeptList = new List<AbteilungGrouperOutput>();
            _drList = new List<TagesentgeltGrouperOutput>();
            _trList = new List<ThresholdGrouperOutput>();
        }

        #region ISerializable implementation
        /// <summary>
        /// Callers must hold the serialization formatter permission.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writes the same 21 keys that the private constructor reads. Adding a string field
            // means adding it in both places, and also in Equals and GetHashCode.
            info.AddValue("DRG", Drg);
            info.AddValue("MDC", Mdc);
            info.AddValue("PCCL", Pccl);
            info.AddValue("GST", Gst);
            info.AddValue("GLOS", Glos);
            info.AddValue("GHMV", Ghmv);
            info.AddValue("GAGE", Gagey);
            info.AddValue("GAGED", Gaged);
            info.AddValue("GPDX", Gpdx);
            info.AddValue("GADMW", Gadmw);
            info.AddValue("GSEP", Gsep);
            info.AddValue("GSEP3", Gsep3);
            info.AddValue("GMHLS", Gmhls);
            info.AddValue("GSDF", Gsdf);
            info.AddValue("GSEX", Gsex);
            info.AddValue("GDX", Gdx);
            info.AddValue("GSRG", Gsrg);
            info.AddValue("GDEPT", GDept);
            info.AddValue("GENTRY", GEntry);
            info.AddValue("GADMMODE", GAdmMode);
            info.AddValue("GLEAVE", GLeave);
        }
        #endregion    //  ISerializable

        /// <summary>
        /// Shows only four fields. Not meant for parsing.
        /// </summary>
        public override string ToString()
        {
            // The order shown is DRG, MDC, GST, PCCL. A null field appears as nothing after the
            // equals sign.
            return $"[DRG={Drg} MDC={Mdc} GST={Gst} PCCL={Pccl} (...)]";
        }

        /// <summary>
        /// Ordinal comparison of all string fields. The result lists are not compared.
        /// </summary>
        public bool Equals(GrouperOutput other)
        {
            // A null argument gives false. Equality between two instances then depends only on the
            // string fields, so an instance is equal to its own serialized copy even though that
            // copy's lists are empty.
            if (other == null) return false;
            return Drg == other.Drg && Mdc == other.Mdc && Pccl == other.Pccl && Gst == other.Gst && Glos == other.Glos &&
                Ghmv == other.Ghmv && Gagey == other.Gagey && Gaged == other.Gaged && Gpdx == other.Gpdx && Gadmw == other.Gadmw &&
                Gsep == other.Gsep && Gsep3 == other.Gsep3 && Gmhls == other.Gmhls && Gsdf == other.Gsdf && Gsex == other.Gsex && Gdx == other.Gdx &&
                Gsrg == other.Gsrg && GDept == other.GDept && GEntry == other.GEntry && GAdmMode == other.GAdmMode && GLeave == other.GLeave;
        }

        /// <summary>
        /// The "as" cast turns any non-GrouperOutput argument into null, and the typed Equals then
        /// returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as GrouperOutput);
        }

        public override int GetHashCode()
        {
            // The multiply-and-add may overflow int; unchecked lets it wrap instead of throwing.
            unchecked
            {
                int hash = 17;
                // Folds the fields in a fixed order: starting from 17, each step computes hash *
                // 31 plus the field's hash, with null counted as 0. For example, with Drg null the
                // first step gives 17 * 31 + 0 = 527. The order matters, so swapping the values of
                // two fields usually changes the hash.
                foreach (var s in new[] { Drg, Mdc, Pccl, Gst, Glos, Ghmv, Gagey, Gaged, Gpdx, Gadmw, Gsep, Gsep3, Gmhls, Gsdf, Gsex, Gdx, Gsrg, GDept, GEntry, GAdmMode, GLeave })
                    hash = hash * 31 + (s?.GetHashCode() ?? 0);
                return hash;
            }
        }
    }
}
