/*
 * Reads one line of the Abrechnung file by splitting it into fields and handing them to the class
 * for the matching layout version, then exposes that object's values both as raw strings and
 * converted to numbers. The version must be chosen before construction, for example by
 * Formaterkennung, which infers it from the column count. Every property reads through the single
 * state object chosen in the constructor, so the wrapper holds no field values of its own.
 */
namespace Zalvero.Formate.Paragraph21
{
    using System;
    using System.ComponentModel;

    /// <summary>Stellt den gemeinsamen Inhalt der Datei <c>Festlegungen für die Zeilen der Datei Abrechnung</c> 
    /// dar.</summary>
    public sealed class AbrechnungLine : Paragraph21Line, IAbrechnungLine, IParagraph21Line
    {
        /// <summary>
        /// Version-specific line chosen once in the constructor; after a successful construction it
        /// is never null, because every other path throws.
        /// </summary>
        private readonly IAbrechnungLine _state;

        public AbrechnungLine(string line, Paragraph21Version version)
        {
            // Any exception raised in this block is rethrown as a Paragraph21FileException with
            // the original as inner exception. That covers the version errors below and errors
            // from the version classes.
            try
            {
                string[] fields = Paragraph21Line.GetFields(line);
                switch (version)
                {
                    // Version2004 is a known enum member that this line type rejects; the catch
                    // below still wraps the exception.
                    case Paragraph21Version.Version2004:
                        throw new ArgumentOutOfRangeException("version", version, Zalvero.Common.ExceptionMessages.UnsupportedP21Version);
                    case Paragraph21Version.Version2005:
                        this._state = new AbrechnungLine2005(fields);
                        return;
                    case Paragraph21Version.Version2010:
                        this._state = new AbrechnungLine2010(fields);
                        return;
                    case Paragraph21Version.Version2022:
                        this._state = new AbrechnungLine2022(fields);
                        return;
                }
                // Reached by any version without a case above, including other defined enum
                // members such as Version2007.
                throw new InvalidEnumArgumentException("version", (int)version, typeof(Paragraph21Version));
            }
            catch (Exception ex)
            {
                throw new Paragraph21FileException(Zalvero.Common.ExceptionMessages.ErrorReadingAbrechnungFile, ex);
            }
        }

        public override string IK
        {
            get
            {
                return this._state.IK;
            }
        }

        public override Paragraph21Version Paragraph21Version
        {
            get
            {
                return this._state.Paragraph21Version;
            }
        }

        public string DrgFälleVereinbart
        {
            get
            {
                return this._state.DrgFälleVereinbart;
            }
        }

        public string DrgFälleAbgerechnet
        {
            get
            {
                return this._state.DrgFälleAbgerechnet;
            }
        }

        public string BewertungsrelationenVereinbart
        {
            get
            {
                return this._state.BewertungsrelationenVereinbart;
            }
        }

        public string BewertungsrelationenAbgerechnet
        {
            get
            {
                return this._state.BewertungsrelationenAbgerechnet;
            }
        }

        public string ErlösausgleichParagraph3Absatz6
        {
            get
            {
                return this._state.ErlösausgleichParagraph3Absatz6;
            }
        }

        public string ErlösausgleichParagraph4Absatz9
        {
            get
            {
                return this._state.ErlösausgleichParagraph4Absatz9;
            }
        }

        public string PflegeerlösbudgetVereinbart
        {
            get
            {
                return this._state.PflegeerlösbudgetVereinbart;
            }
        }

        public string PflegeerlösbudgetAbgerechnet
        {
            get
            {
                return this._state.PflegeerlösbudgetAbgerechnet;
            }
        }

        public string AusgleichsbetragKhEntgG6aAbs2
        {
            get
            {
                return this._state.AusgleichsbetragKhEntgG6aAbs2;
            }
        }

        /// <summary>
        /// Each numeric property converts the stored string anew on every read via
        /// Paragraph21Helper; nothing is cached, and the string properties above still give the raw
        /// text.
        /// </summary>
        public int DrgFälleVereinbart_int
        {
            get
            {
                return Paragraph21Helper.ConvertToInt(this._state.DrgFälleVereinbart);
            }
        }

        public int DrgFälleAbgerechnet_int
        {
            get
            {
                return Paragraph21Helper.ConvertToInt(this._state.DrgFälleAbgerechnet);
            }
        }

        public double BewertungsrelationenVereinbart_double
        {
            get
            {
                return Paragraph21Helper.ConvertToDouble(this._state.BewertungsrelationenVereinbart);
            }
        }

        public double BewertungsrelationenAbgerechnet_double
        {
            get
            {
                return Paragraph21Helper.ConvertToDouble(this._state.BewertungsrelationenAbgerechnet);
            }
        }

        public double ErlösausgleichParagraph3Absatz6_double
        {
            get
            {
                return Paragraph21Helper.ConvertToDouble(this._state.ErlösausgleichParagraph3Absatz6);
            }
        }

        public double ErlösausgleichParagraph4Absatz9_double
        {
            get
            {
                return Paragraph21Helper.ConvertToDouble(this._state.ErlösausgleichParagraph4Absatz9);
            }
        }

        /// <summary>
        /// For a 2005 line the source strings of these three properties are empty, since
        /// AbrechnungLine2005 has no such columns.
        /// </summary>
        public double PflegeerlösbudgetVereinbart_double
        {
            get
            {
                return Paragraph21Helper.ConvertToDouble(this._state.PflegeerlösbudgetVereinbart);
            }
        }

        public double PflegeerlösbudgetAbgerechnet_double
        {
            get
            {
                return Paragraph21Helper.ConvertToDouble(this._state.PflegeerlösbudgetAbgerechnet);
            }
        }

        public double AusgleichsbetragKhEntgG6aAbs2_double
        {
            get
            {
                return Paragraph21Helper.ConvertToDouble(this._state.AusgleichsbetragKhEntgG6aAbs2);
            }
        }

        /// <summary>
        /// Infers the layout version from the number of fields in one line: 6 fields means
        /// Version2010, 7 means Version2005 and 9 means Version2022, so the count does not rise
        /// with the year. Any other count, for example 8, raises an ArgumentException naming the
        /// count; unlike in the constructor, this exception is not wrapped in a
        /// Paragraph21FileException.
        /// </summary>
        public static Paragraph21Version Formaterkennung(string s)
        {
            System.Guard.ThrowIfNull(s, nameof(s));
            int num = Paragraph21Line.CountFields(s);
            switch (num)
            {
                case 6:
                    return Paragraph21Version.Version2010;
                case 7:
                    return Paragraph21Version.Version2005;
                case 9:
                    return Paragraph21Version.Version2022;
                default:
                    throw new ArgumentException(string.Format("Unbekanntes Format: Datei Abrechnung enthält {0} Spalten", (object)num));
            }
        }

        /// <summary>
        /// The key is the IK alone, taken from the state object, so two lines with the same IK
        /// share a key. The wrapper answers this itself and never asks the state object, whose 2005
        /// variant throws NotSupportedException for UniqueKey.
        /// </summary>
        public override string UniqueKey
        {
            get
            {
                return this.IK;
            }
        }

        /// <summary>
        /// Returns the state object's ToString, so the text follows the layout of the version that
        /// was read.
        /// </summary>
        protected override string ToStringCore()
        {
            return this._state.ToString();
        }
    }
}
