/*
 * Holds one Info line of the 2007 layout, with seven columns read by position from a split field
 * array, and reports Version2007. The IInfoLine members for data this layout lacks return
 * string.Empty, and ToStringCore writes the seven values back in the order they were read.
 */
namespace Zalvero.Formate.Paragraph21
{
    using Zalvero.Common;
    using System;

    internal sealed class InfoLine2007 : Paragraph21Line, IInfoLine, IParagraph21Line
    {
        private readonly string _IK;
        private readonly string _Datenerhebung;
        private readonly string _DatumDerErstellung;
        private readonly string _EMailAdresse;
        private readonly string _DrgGrouper;
        private readonly string _Softwarelösung;
        private readonly string _Versionskennung;

        /// <summary>
        /// Positions 0 to 6 are IK, Datenerhebung, DatumDerErstellung, EMailAdresse, DrgGrouper,
        /// Softwarelösung and Versionskennung. The property order below differs: the empty
        /// Kostendaten members sit between DrgGrouper and Softwarelösung.
        /// </summary>
        public InfoLine2007(string[] fields)
        {
            System.Guard.ThrowIfNull(fields, "fields");
            this._IK = Paragraph21Line.GetField(fields, 0);
            this._Datenerhebung = Paragraph21Line.GetField(fields, 1);
            this._DatumDerErstellung = Paragraph21Line.GetField(fields, 2);
            this._EMailAdresse = Paragraph21Line.GetField(fields, 3);
            this._DrgGrouper = Paragraph21Line.GetField(fields, 4);
            this._Softwarelösung = Paragraph21Line.GetField(fields, 5);
            this._Versionskennung = Paragraph21Line.GetField(fields, 6);
        }

        public override string IK
        {
            get
            {
                return this._IK;
            }
        }

        public override Paragraph21Version Paragraph21Version
        {
            get
            {
                return Paragraph21Version.Version2007;
            }
        }

        public string Datenerhebung
        {
            get
            {
                return this._Datenerhebung;
            }
        }

        public string DatumDerErstellung
        {
            get
            {
                return this._DatumDerErstellung;
            }
        }

        public string EMailAdresse
        {
            get
            {
                return this._EMailAdresse;
            }
        }

        public string DrgGrouper
        {
            get
            {
                return this._DrgGrouper;
            }
        }

        /// <summary>
        /// KostendatenVon and KostendatenBis have no column in this layout and are always empty; so
        /// are EMailAdresse2 and Krankenhausinformationssystem further down.
        /// </summary>
        public string KostendatenVon
        {
            get
            {
                return string.Empty;
            }
        }

        public string KostendatenBis
        {
            get
            {
                return string.Empty;
            }
        }

        public string Softwarelösung
        {
            get
            {
                return this._Softwarelösung;
            }
        }

        public string Versionskennung
        {
            get
            {
                return this._Versionskennung;
            }
        }

        public string EMailAdresse2
        {
            get
            {
                return string.Empty;
            }
        }

        public string Krankenhausinformationssystem
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Not supported for this line type; any caller that asks for a key per line gets a
        /// NotSupportedException.
        /// </summary>
        public override string UniqueKey
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Joins the seven stored values with ';' in the order they were read, so the output keeps
        /// the 2007 column positions and leaves out all the empty members.
        /// </summary>
        protected override string ToStringCore()
        {
            return this._IK + ";" + this._Datenerhebung + ";" + this._DatumDerErstellung + ";" + this._EMailAdresse + ";" + this._DrgGrouper + ";" + this._Softwarelösung + ";" + this._Versionskennung;
        }
    }
}
