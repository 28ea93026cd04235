/*
 * Three catalog value types that compare and hash by one key only: the code string for
 * CodeMitBezeichnung, and the ID for GruppeMitBezeichnung and ProzedurenKatalogGruppe. Texts,
 * flags and the GruppeVon/GruppeBis range play no part in equality.
 */
using System;

namespace Zalvero.Common.Kataloge
{

    public readonly struct CodeMitBezeichnung:IComparable<CodeMitBezeichnung>
    {
        public CodeMitBezeichnung(string code, string bezeichnung, bool hatUntercodes,bool istAmtlich)
        {
            Code = code;
            Bezeichnung = bezeichnung;
            HatUntercodes = hatUntercodes;
            IstAmtlich = istAmtlich;
        }

        public string Code { get; }
        public string Bezeichnung { get; }
        public bool HatUntercodes { get; }
        public bool IstAmtlich { get; }
        
        public override bool Equals(object obj)
        {
            // Only Code is compared, with case-sensitive ordinal ==. Two entries with the same
            // code but different Bezeichnung or flags are equal.
            if (obj is CodeMitBezeichnung cmd)
            {
                return Code == cmd.Code;
            }
            return false;
        }


        /// <summary>
        /// Sorting ignores case while Equals does not. For example, "a10" and "A10" compare as 0
        /// here but are not Equals.
        /// </summary>
        public int CompareTo(CodeMitBezeichnung other)
        {
            return String.Compare(Code, other.Code, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The hash comes from Code alone, so equal entries hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return Code.GetHashCode();
        }
    }

    public readonly struct GruppeMitBezeichnung:IComparable<GruppeMitBezeichnung>
    {
        public GruppeMitBezeichnung(int id, string bezeichnung)
        {
            ID = id; 
            Bezeichnung = bezeichnung;
        }

        public int ID { get; }
        public string Bezeichnung { get; }
        
        /// <summary>
        /// Only ID is compared. Bezeichnung is ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is GruppeMitBezeichnung gmb)
            {
                return ID == gmb.ID;
            }
            return false;
        }


        public int CompareTo(GruppeMitBezeichnung other)
        {
            return ID.CompareTo(other.ID);
        }

        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }
    }


    public sealed class ProzedurenKatalogGruppe : IEquatable<ProzedurenKatalogGruppe>
    {
        public ProzedurenKatalogGruppe(int id, string gruppeVon, string gruppeBis, string bezeichnung)
        {
            ID = id;
            GruppeVon = gruppeVon;
            GruppeBis = gruppeBis;
            Bezeichnung = bezeichnung;
        }

        public int ID { get; }
        public string GruppeVon { get; }
        public string GruppeBis { get; }
        public string Bezeichnung { get; }
        
        /// <summary>
        /// A null or non-ProzedurenKatalogGruppe object gives false before the typed overload runs.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as ProzedurenKatalogGruppe;
            return other != null && Equals(other);
        }

        /// <summary>
        /// Groups with the same ID are equal even if GruppeVon, GruppeBis or Bezeichnung differ.
        /// </summary>
        public bool Equals(ProzedurenKatalogGruppe other)
        {
            return ID == other.ID;
        }

        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }
    }
}
