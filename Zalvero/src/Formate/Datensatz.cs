/*
 * Holds one patient case: scalar case fields, plus three editable lists of diagnoses, procedures
 * and departments that are located by their code number. Most property setters return early when
 * the value is unchanged and otherwise raise OnPropertyChanged with the property name. Grouper
 * input is rebuilt from the fields on every read, unless a GrouperInput object was assigned, in
 * which case that object is handed back unchanged. ReadXml builds a record from one "Fall" element
 * whose children must appear in a fixed order, and can also restore a previous grouping result.
 * Clone copies values into a new record and creates new code objects for all three lists.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Xml;
using Zalvero.Common;
using Zalvero.Common.Kataloge;
using Zalvero.Grouper;

namespace Zalvero.Formate
{
    /// <summary>
    ///     Hält einen Datensatz mit den Falldaten eines Patienten. Aus dem Datensatz kann die Grouper-Eingabe erzeugt
    ///     werden; außerdem kann er aus XML gelesen werden.
    /// </summary>
    public sealed class Datensatz : AbstractFall
    {
        /// <summary>
        /// Set only through the GrouperInput setter. While it is non-null, ToGrouperInput returns
        /// it as-is and ignores every field below, so later edits to the record do not reach the
        /// grouper input.
        /// </summary>
        private Zalvero.Grouper.GrouperInput _Original_GrouperInput;

        #region private Members

        /// <summary>
        /// Held by reference. It is null after the parameterless constructor and stays null after
        /// ReadXml unless the XML has a Grouper block.
        /// </summary>
        private IGrouperSpezifikation _GrouperSpec;
        private double _Baserate;
        private double _BaseratePflege;
        private string _Name, _Patientennummer;
        /// <summary>
        /// _Aufdat and _Entdat each hold a date plus a time of day. The obsolete date and time
        /// properties each rewrite only one half, and SameDay and ToGrouperInput read the full
        /// values.
        /// </summary>
        private DateTime _Geburtsdatum, _Aufdat, _Entdat;
        private string _Fallnummer, _Standort;
        /// <summary>
        /// Backs Verweildauer and is passed to the grouper as Los.
        /// </summary>
        private int _VWD;
        private int _Urlaub;
        private int _AlterJ;
        private int _AlterT;
        private int _Geschlecht;
        private int _Aufnahmegewicht;
        private int _Entlassgrund;
        /// <summary>
        /// Backs Entlassgrund3 and is kept apart from _Entlassgrund. The full constructor and
        /// ReadXml never set it, so it is only filled through the property.
        /// </summary>
        private int _Entlassgrund3;
        private string _Aufnahmeanlass;
        /// <summary>
        /// _TypHFA is exposed as Abteilungstyp and read from the XML element TypHFA.
        /// </summary>
        private int _Aufnahmeart, _Aufnahmegrund, _TypHFA;

        /// <summary>
        /// The three lists are readonly. Methods replace or remove entries but never swap the list
        /// object, and the public getters hand out only AsReadOnly views of it.
        /// </summary>
        private readonly DiagnoseCodeCollection _Diagnosen;
        private readonly ProzedurCodeCollection _Prozeduren;
        private readonly AbteilungCodeCollection _Abteilungen;

        /// <summary>
        /// Backs Beatmungsdauer and is passed to the grouper as Hmv.
        /// </summary>
        private int _Beatmungsdauer;
        private GrouperOutput _GrouperOutput;
        /// <summary>
        /// Raw stored flag. The BehandlungImVerlegendenHausUnter24h getter can report true even
        /// when this field is false.
        /// </summary>
        private bool _BehandlungImVerlegendenHausUnter24h;

        /// <summary>
        /// Dispose-Pattern Platzhalter
        /// </summary>
        private bool disposed;

        private string _Fallzusammenführungsgrund;

        private string _Entgeltbereich;

        #endregion

        #region protected override void Dispose(Boolean)

        /// <summary>
        /// Drops the two grouper references the first time it runs, then marks the record disposed.
        /// The code lists are left untouched. The base class is disposed in the finally block, so
        /// its cleanup runs on every call.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            try
            {
                if (!disposed)
                {
                    _Original_GrouperInput = null;
                    _GrouperOutput = null;
                }
                disposed = true;
            }
            finally
            {
                // Dispose base
                base.Dispose(disposing);
            }
        }

        #endregion


        #region Konstruktoren

        /// <summary> parameterloser Konstruktor
        /// </summary>
        public Datensatz()
        {
            // Every other field keeps its default value: zero numbers, null strings and Spec, and
            // DateTime.MinValue for the dates. SameDay is therefore true until the dates are set.
            _Diagnosen = new DiagnoseCodeCollection();
            _Prozeduren = new ProzedurCodeCollection();
            _Abteilungen = new AbteilungCodeCollection();
        }

        /// <summary> Konstruktor, der alle verfügbaren Daten übernimmt.
        /// </summary>
        public Datensatz(IGrouperSpezifikation spec,
            // Fall
            String fallnummer,
            DateTime aufnahmedatum,
            int aufnahmegewicht,
            DateTime entlassdatum,
            int beatmungsdauer,
            int entlassgrund,
            // Patient
            int alterJ, int alterT,
            int geschlecht,
            // Fallzusatzinformation
            int vwd,
            int urlaub,
            int aufnahmeart,
            int aufnahmegrund,
            String aufnahmeanlass,
            int typHfa,
            // medizinische Informationen
            DiagnoseCodes diagnosen, ProzedurCodes prozeduren,
            AbteilungCodes abteilungen,
            String fallzusammenführungsgrund,
            double baserate)
        {
            // Only the three code lists are checked for null, because they are handed straight to
            // new collections. Spec and the string arguments may be null.
            System.Guard.ThrowIfNull(diagnosen, "diagnosen");
            System.Guard.ThrowIfNull(prozeduren, "prozeduren");
            System.Guard.ThrowIfNull(abteilungen, "abteilungen");

            // Fields are assigned directly rather than through the properties, so constructing a
            // record raises no change notifications. Birth date, name, Standort, Entgeltbereich,
            // Entlassgrund3 and BaseratePflege are not set here.
            _GrouperSpec = spec;

            _Fallnummer = fallnummer;
            _Aufdat = aufnahmedatum;
            _Aufnahmegewicht = aufnahmegewicht;
            _Entdat = entlassdatum;
            _Beatmungsdauer = beatmungsdauer;
            _Entlassgrund = entlassgrund;
            _AlterJ = alterJ;
            _AlterT = alterT;
            _Geschlecht = geschlecht;
            _VWD = vwd;
            _Urlaub = urlaub;
            _Aufnahmeanlass = aufnahmeanlass;
            _Aufnahmeart = aufnahmeart;
            _Aufnahmegrund = aufnahmegrund;
            _TypHFA = typHfa;

            // The record's own collections are built from the given code lists. Later edits go
            // through the record's methods.
            _Diagnosen = new DiagnoseCodeCollection(diagnosen);
            _Prozeduren = new ProzedurCodeCollection(prozeduren);
            _Abteilungen = new AbteilungCodeCollection(abteilungen);

            _Fallzusammenführungsgrund = fallzusammenführungsgrund;

            _Baserate = baserate;
        }
        #endregion

        #region ILKFDatensatz-Implementierung
        /// <summary> Ein Objekt, das eine Grouper-Spezifikation kapselt.
        /// </summary>
        public override IGrouperSpezifikation Spec
        {
            get
            {
                return _GrouperSpec;
            }
            set
            {
                // The comparison is a reference comparison on the interface, so a different spec
                // object that describes the same grouper still counts as a change.
                if (_GrouperSpec == value)
                {
                    return;
                }

                _GrouperSpec = value;

                OnPropertyChanged("Spec");
            }
        }

        #region für KHEntG-Dateien, ermöglicht Abfragen der LKF-Datei
        /// <summary> Eindeutige Kennung des Falles innerhalb eines Krankenhauses.
        /// </summary>
        public override string Fallnummer
        {
            get
            {
                return _Fallnummer;
            }
            set
            {
                // String equality here compares text ordinally, so assigning equal text held in
                // another string instance raises no notification.
                if (_Fallnummer == value) return;

                _Fallnummer = value;
                OnPropertyChanged("Fallnummer");
            }
        }

        /// <summary> Lokalisationsinformation des Krankenhauses, das für diesen Datensatz verantwortlich ist.
        /// </summary>
        public override string Standort
        {
            get
            {
                return _Standort;
            }
            set
            {
                if (_Standort == value) return;

                _Standort = value;
                OnPropertyChanged("Standort");
            }
        }

        /// <summary> Text-Information über Voraussetzung der Fallzusammenführung.
        /// </summary>
        public override string Fallzusammenführungsgrund
        {
            get
            {
                return _Fallzusammenführungsgrund;
            }
            set
            {
                if (_Fallzusammenführungsgrund == value) return;

                _Fallzusammenführungsgrund = value;
                OnPropertyChanged("Fallzusammenführungsgrund");
            }
        }

        /// <summary> Bestimmt für welchen Entgeltbereich der Fall abgerechnet werden soll. 
        /// </summary>
        public override string Entgeltbereich
        {
            get
            {
                return _Entgeltbereich;

            }
            set
            {
                if (value == _Entgeltbereich) return;

                _Entgeltbereich = value;
                OnPropertyChanged("Entgeltbereich");
            }
        }

        #endregion

        /// <summary>
        /// Interne Fall-Referenz. Kann z.B. für die Zuordnung des Datensatzes innerhalb der Datenbank verwendet werden.
        /// </summary>
        public override string Patientennummer
        {
            get
            {
                return _Patientennummer;
            }
            set
            {
                if (_Patientennummer == value) return;
                _Patientennummer = value;
                OnPropertyChanged("Patientennummer");
            }
        }

        /// <summary> Name des Patienten.
        /// </summary>
        public override String PatientName
        {
            get
            {
                return _Name;
            }
            set
            {
                if (_Name == value) return;
                _Name = value;
                OnPropertyChanged("PatientName");
            }
        }

        /// <summary> Geburtsdatum des Patienten.
        /// </summary>
        public override DateTime Geburtsdatum
        {
            get
            {
                return _Geburtsdatum;
            }
            set
            {
                if (_Geburtsdatum == value) return;
                _Geburtsdatum = value;
                OnPropertyChanged("Geburtsdatum");
            }
        }

        /// <summary> Alter des Patienten in Jahren.
        /// </summary>
        public override int AlterJ
        {
            get
            {
                return _AlterJ;
            }
            set
            {
                if (_AlterJ == value) return;
                _AlterJ = value;
                OnPropertyChanged("AlterJ");
            }
        }

        /// <summary> Alter des Patienten in Tagen.
        /// </summary>
        public override int AlterT
        {
            get
            {
                return _AlterT;
            }
            set
            {
                if (_AlterT == value) return;
                _AlterT = value;
                OnPropertyChanged("AlterT");
            }
        }

        /// <summary> Verweildauer des Patienten in Tagen.
        /// </summary>
        public override int Verweildauer
        {
            get
            {
                return _VWD;
            }
            set
            {
                if (_VWD == value) return;
                _VWD = value;
                OnPropertyChanged("Verweildauer");
            }
        }

        /// <summary> Entlassungsgrund des Patienten.
        /// </summary>
        public override int Entlassgrund
        {
            get
            {
                return _Entlassgrund;
            }
            set
            {
                if (_Entlassgrund == value) return;
                _Entlassgrund = value;
                OnPropertyChanged("Entlassgrund");
            }
        }

        /// <summary> Entlassungsgrund des Patienten ( 3-stellig ).
        /// </summary>
        public override int Entlassgrund3
        {
            get
            {
                return _Entlassgrund3;
            }
            set
            {
                if (_Entlassgrund3 == value) return;
                _Entlassgrund3 = value;
                OnPropertyChanged("Entlassgrund3");
            }
        }

        /// <summary> Aufnahmeart des Patienten
        /// </summary>
        public override int Aufnahmeart
        {
            get
            {
                return _Aufnahmeart;
            }
            set
            {
                if (_Aufnahmeart == value) return;
                _Aufnahmeart = value;

                OnPropertyChanged("Aufnahmeart");
            }
        }

        /// <summary> Typ HFA
        /// </summary>
        public override int Abteilungstyp
        {
            get
            {
                return _TypHFA;
            }
            set
            {
                if (_TypHFA == value) return;
                _TypHFA = value;

                OnPropertyChanged("Abteilungstyp");
            }
        }

        /// <summary> Das Datum (ohne Uhrzeit), an dem der Patient in das Krankenhaus aufgenommen wurde.
        /// </summary>
        [Obsolete("Use AufnahmedatumMitZeit")]
        public override DateTime Aufnahmedatum
        {
            get
            {
                // The getter drops the time of day, while the stored value keeps it for SameDay
                // and the grouper input.
                return _Aufdat.Date;
            }
            set
            {
                // Only the date part of the value is used, and the stored time of day is kept. For
                // example, a stored value of day X at 08:30:00 set to day Y at 00:00 becomes day Y
                // at 08:30:00. Fractions of a second are not carried over by this DateTime
                // constructor.
                if (_Aufdat == value) return;
                _Aufdat = new DateTime(value.Year, value.Month, value.Day, _Aufdat.Hour, _Aufdat.Minute, _Aufdat.Second);
                OnPropertyChanged("Aufnahmedatum");
            }
        }

        /// <summary> Entlassdatum des Patienten
        /// </summary>
        [Obsolete("Use EntlassdatumMitZeit")]
        public override DateTime Entlassdatum
        {
            get
            {
                return _Entdat.Date;
            }
            set
            {
                if (_Entdat == value) return;
                // This works like the Aufnahmedatum setter: the date comes from the value, and
                // hour, minute and second come from the stored discharge time.
                _Entdat = new DateTime(value.Year, value.Month, value.Day, _Entdat.Hour, _Entdat.Minute, _Entdat.Second);
                OnPropertyChanged("Entlassdatum");
            }
        }

        /// <summary> Das Argument wird als Uhrzeit interpretiert und zum Aufnahmedatum addiert. 
        /// </summary>
        [Obsolete("Use AufnahmedatumMitZeit")]
        public override DateTime Aufnahmezeit
        {
            get
            {
                return _Aufdat;
            }
            set
            {
                if (_Aufdat == value) return;
                // Only the hour, minute and second of the value are used, and the stored date is
                // kept. For example, stored day X at 08:30 set to any day at 14:05:10 becomes day
                // X at 14:05:10.
                _Aufdat = new DateTime(_Aufdat.Year, _Aufdat.Month, _Aufdat.Day, value.Hour, value.Minute, value.Second);
                OnPropertyChanged("Aufnahmezeit");
            }
        }

        /// <summary> Das Argument wird als Uhrzeit interpretiert und zum Entlassdatum addiert. 
        /// </summary>
        [Obsolete("Use EntlassdatumMitZeit")]
        public override DateTime Entlasszeit
        {
            get
            {
                return _Entdat;
            }
            set
                
            {
                if (_Entdat == value) return;
                // This works like Aufnahmezeit: the stored date is kept and the time of day is
                // taken from the value.
                _Entdat = new DateTime(_Entdat.Year, _Entdat.Month, _Entdat.Day, value.Hour, value.Minute, value.Second);
                OnPropertyChanged("Entlasszeit");
            }
        }

        /// <summary> Die Anzahl der Beatmungsstunden des Patienten
        /// </summary>        
        public override int Beatmungsdauer
        {
            get
            {
                return _Beatmungsdauer;
            }
            set
            {
                if (_Beatmungsdauer == value) return;

                _Beatmungsdauer = value;

                OnPropertyChanged("Beatmungsdauer");
            }
        }

        /// <summary> Aufnahmegewicht des Patienten in Gramm.
        /// </summary>
        public override int Aufnahmegewicht
        {
            get
            {
                return _Aufnahmegewicht;
            }
            set
            {
                if (_Aufnahmegewicht == value) return;
                _Aufnahmegewicht = value;

                OnPropertyChanged("Aufnahmegewicht");
            }
        }

        /// <summary> Aufnahmegrund lt. Katalog nach § 301 abs 3 und 4
        /// </summary>
        public override int Aufnahmegrund
        {
            get
            {
                return this._Aufnahmegrund; 
            }
            set
            {
                // Unlike the other setters there is no equality check, so every assignment raises
                // the notification, including assignments of the same value.
                this._Aufnahmegrund = value;

                OnPropertyChanged("Aufnahmegrund");
            }
        }

        /// <summary> Aufnahmeanlass des Patienten
        /// </summary>
        public override string Aufnahmeanlass
        {
            get
            {
                return _Aufnahmeanlass;
            }
            set
            {
                if (_Aufnahmeanlass == value) return;
                _Aufnahmeanlass = value;

                OnPropertyChanged("Aufnahmeanlass");
            }
        }

        /// <summary> Anzahl der Langzeit-Urlaubstage des Patienten.
        /// </summary>
        public override int Urlaub
        {
            get
            {
                return _Urlaub;
            }
            set
            {
                if (_Urlaub == value) return;
                _Urlaub = value;

                OnPropertyChanged("Urlaub");
            }
        }

        /// <summary> DRG-Baserate.
        /// </summary>
        public override double Baserate
        {
            get
            {
                return _Baserate;
            }
            set
            {
                if (_Baserate == value) return;

                _Baserate = value;

                OnPropertyChanged("Baserate");
            }
        }

        /// <summary> DRG-Baserate Pflege.
        /// </summary>
        public override double BaseratePflege
        {
            get
            {
                return _BaseratePflege;
            }
            set
            {
                if (_BaseratePflege == value) return;

                _BaseratePflege = value;

                OnPropertyChanged("BaseratePflege");
            }
        }

        /// <summary> Das Geschlecht des Patienten.
        /// </summary>
        public override int Geschlecht
        {
            get
            {
                return _Geschlecht;
            }
            set
            {
                if (_Geschlecht == value) return;
                _Geschlecht = value;

                OnPropertyChanged("Geschlecht");
            }
        }
        #endregion

        #region ILKFGroupableFall
        /// <summary> Grouping-Resultat für diesen Datensatz.
        /// </summary>
        public override GrouperOutput GrouperOutput
        {
            get
            {
                return _GrouperOutput;
            }
            set
            {
                // Besides GrouperOutput itself, change notifications are also raised for MDC, DRG,
                // GST and PCCL. Listeners bound to those names are told to re-read them whenever
                // the output object changes.
                if (_GrouperOutput == value) return;
                _GrouperOutput = value;
                OnPropertyChanged("GrouperOutput");
                OnPropertyChanged("MDC");
                OnPropertyChanged("DRG");
                OnPropertyChanged("GST");
                OnPropertyChanged("PCCL");
            }
        }

        /// <summary> Gibt an, ob die Behandlung im verlegenden Krankenhaus unter 24 Stunden dauerte.
        /// Beginnt der Aufnahmeanlass mit "A", ist der Wert immer true.
        /// </summary>
        public override bool BehandlungImVerlegendenHausUnter24h
        {
            get
            {
                // If Aufnahmeanlass starts with "A" or "a", the getter reports true whatever is
                // stored. For example, "A1" gives true even after the flag was set to false.
                // Otherwise the stored flag is returned. A null or empty Aufnahmeanlass falls
                // through to the stored flag.
                return !string.IsNullOrEmpty(Aufnahmeanlass) && Aufnahmeanlass.StartsWith("A", StringComparison.OrdinalIgnoreCase) ? true : _BehandlungImVerlegendenHausUnter24h;

            }
            set
            {
                // The early return compares against the stored field, not the effective value the
                // getter reports. Setting false while Aufnahmeanlass starts with "A" stores false,
                // yet reads still return true.
                if (_BehandlungImVerlegendenHausUnter24h == value) return;

                _BehandlungImVerlegendenHausUnter24h = value;

                OnPropertyChanged("BehandlungImVerlegendenHausUnter24h");
            }
        }

        /// <summary> Die Fachabteilung, zu der der Patient zugeordnet war.
        /// </summary>
        public FachId Fach { get; set; }

        /// <summary> Die Fachabteilung im § 301 Format, zu der der Patient zugeordnet war.
        /// </summary>
        public FachId Fach301 { get; set; }

        /// <summary> Die Fachabteilung 3xx, zu der der Patient zugeordnet war.
        /// </summary>
        public FachId Fach3xx { get { return Fach301 == null ? null : FachId.CreateFach3xxFrom301(Fach301.Fach301); } }


        /// <summary> Eine ICD-Diagnose für den Patienten.
        /// </summary>        
        public override DiagnoseCode Diagnose(int diagnoseNummer)
        {
            // Looks the diagnosis up by its Nummer, not by its position in the list. After
            // deletions the list is renumbered, so positions and numbers match again.
            return _Diagnosen.GetByNumber(diagnoseNummer);
        }

        /// <summary> Der Diagnosen-Code des Patienten.
        /// </summary>        
        public override DiagnoseCodes Diagnosen
        {
            get { return _Diagnosen.AsReadOnly(); }
        }

        /// <summary> Nullt die Diagnosen so, daß es im Datenstatz nach dem Aufruf dieser Methode keine Diagnosen mehr gibt
        /// </summary>
        public override void DiagnosenLöschen()
        {
            _Diagnosen.Clear();
        }

        /// <summary> Fügt dem Datensatz eine Diagnose hinzu.
        /// </summary>
        public override void DiagnoseHinzufügen(DiagnoseCode code)
        {
            // No check for an existing entry with the same number is made here. The number comes
            // from the code object. If two entries share a number, later lookups by number find
            // the first one.
            _Diagnosen.Add(code);
        }

        /// <summary> Ändert für eine vorhandene Diagnose des Datensatzes den Code und die Lokalisation.
        /// 
        /// Sollte die Diagnose noch nicht existieren, wandelt sich der Aufruf in einen Aufruf von DiagnoseHinzufügen um.
        /// </summary>
        public override void DiagnoseÄndern(int nummer, string neuerCode, string neueLokalisation)
        {
            // If a diagnosis with this number exists, it is replaced in place by a new code object
            // that keeps the same number. Otherwise the new diagnosis is appended. For example,
            // with numbers 1 and 2, a change to number 5 appends an entry numbered 5 and leaves a
            // gap at 3 and 4.
            int index = this.GetDiagnoseIndex(nummer);
            DiagnoseCode diagnose = new DiagnoseCode(nummer, neuerCode, neueLokalisation);

            if (index != -1)
                _Diagnosen[index] = diagnose;
            else
                this.DiagnoseHinzufügen(diagnose);
        }

        /// <summary>
        /// Linear search that returns the list position of the first entry with this number, or -1
        /// when none matches. The Ändern and Löschen methods depend on that -1.
        /// </summary>
        private int GetDiagnoseIndex(int nummer)
        {
            for (int i = 0; i < _Diagnosen.Count; ++i)
            {
                if (_Diagnosen[i].Nummer == nummer) return i;
            }
            return -1;
        }

        /// <summary>
        /// Löscht die genannte Diagnose aus dem Datensatz.
        /// Alle nachfolgenden Diagnosen behalten ihre Plätze im vektor, die Nummer wird allerdings auf ensprechend
        /// geändert.
        /// </summary>
        public override void DiagnoseLöschen(int nummer)
        {
            // An unknown number leaves the list and its numbering untouched.
            int index = GetDiagnoseIndex(nummer);
            if (index == -1)
                return;

            _Diagnosen.RemoveAt(index);
            // After the removal, every remaining entry is renumbered to its position plus one. For
            // example, numbers 1, 3 and 5 with 3 deleted become 1 and 2, so earlier gaps close as
            // well. SetNummer returns a new code object, which replaces the old one and needs the
            // cast back.
            for (int i = 0; i < _Diagnosen.Count; ++i)
            {
                _Diagnosen[i] = (DiagnoseCode)_Diagnosen[i].SetNummer(i + 1);
            }
        }

        /// <summary>
        /// Löscht alle Nebendiagnosen des Falles.
        /// Die Hauptdiagnose bleibt vorhanden, falls es eine Hauptdiagnose faktisch gibt. 
        /// </summary>
        public override void NebendiagnosenLöschen()
        {
            // 1. Hauptdiagnose merken
            DiagnoseCode hd = _Diagnosen.Hauptdiagnose;
            // 2. ALLE Diagnosen löschen
            _Diagnosen.Clear();
            // 2b. evtl. Hauptdiagnose zurücksetzen
            if (hd.Nummer != 0) _Diagnosen.Add(hd);
        }
        /// <summary>
        /// Löscht alle Nebediagnosen des Falles, außer den Codes, die in codesToKeep genannt werden.
        /// </summary>
        /// <param name="codesToKeep">Die Codes, die nicht gelöscht werden sollen</param>
        public override void NebendiagnosenLöschen(ReadOnlyCollection<string> codesToKeep)
        {
            // The main diagnosis is taken before the list is filtered and is added again
            // afterwards with Add, behind whatever LöschenAußer kept. A Nummer of 0 is treated as
            // there being no main diagnosis, and then nothing is added.
            System.Guard.ThrowIfNull(codesToKeep, "codesToKeep");

            // 1. Hauptdiagnose merken
            DiagnoseCode hd = _Diagnosen.Hauptdiagnose;
            // 2. Alle Diagnosen löschen, außer der in codesToKeep
            _Diagnosen.LöschenAußer(codesToKeep);
            // 2b. evtl. Hauptdiagnose zurücksetzen
            if (hd.Nummer != 0) _Diagnosen.Add(hd);
        }

        /// <summary> Eine Prozedur nach OPS für den Patienten.
        /// </summary>
        public override ProzedurCode Prozedur(int prozedurNummer)
        {
            // Lookup by procedure number, in the same way as Diagnose.
            return _Prozeduren.GetByNumber(prozedurNummer);
        }

        /// <summary> Die Prozeduren des Patienten (schreibgeschützt).
        /// </summary>
        public override ProzedurCodes Prozeduren
        {
            // Callers get a read-only view. Changes have to go through the Hinzufügen, Ändern and
            // Löschen methods.
            get { return _Prozeduren.AsReadOnly(); }
        }

        /// <summary>
        /// Löscht alle Prozeduren des Datensatzes.
        /// </summary>
        public override void ProzedurenLöschen()
        {
            _Prozeduren.Clear();
        }

        /// <summary>
        /// Löscht alle Prozeduren des Datensatzes außer die des Codes, der in der Parameterliste vorkommt.
        /// </summary>
        /// <param name="codesToKeep">Die zu behaltenden Codes</param>
        public override void ProzedurenLöschen(ReadOnlyCollection<string> codesToKeep)
        {
            System.Guard.ThrowIfNull(codesToKeep, "codesToKeep");
            // Which entries remain is decided inside LöschenAußer. Unlike the diagnosis overload,
            // nothing is re-added afterwards.
            _Prozeduren.LöschenAußer(codesToKeep);
        }
        
        /// <summary> Fügt dem Datensatz eine Prozedur hinzu.
        /// </summary>
        public override void ProzedurHinzufügen(ProzedurCode code)
        {
            _Prozeduren.Add(code);
        }
        
        /// <summary>
        /// Same linear search as GetDiagnoseIndex: the first position with this number, or -1.
        /// </summary>
        private int GetProzedurIndex(int prozedurNummer)
        {
            for (int i = 0; i < _Prozeduren.Count; ++i)
            {
                if (_Prozeduren[i].Nummer == prozedurNummer) return i;
            }
            return -1;
        }

        /// <summary> Ändert für eine als Argument genannte Prozedur des Datensatzes den Code und die Lokalisation.
        /// </summary>
        public override void ProzedurÄndern(int nummer, string neuerCode, string neueLokalisation, int neuerCodeIstAmtlich, DateTime? neuesOpsDatum)
        {
            // Unlike DiagnoseÄndern, an unknown number does nothing and appends nothing.
            int index = GetProzedurIndex(nummer);
            if (index == -1)
                return;

            // The whole entry is replaced, so code, localisation, the official flag and the OPS
            // date all take the new arguments, while the number stays the same.
            _Prozeduren[index] = new ProzedurCode(nummer, neuerCode, neueLokalisation, neuerCodeIstAmtlich, neuesOpsDatum);
        }

        /// <summary>
        /// Löscht die genannte Prozedur aus dem Datensatz.
        /// Alle nachfolgenden Prozeduren behalten ihre Plätze im vektor, die Nummer wird allerdings auf ensprechend
        /// geändert.
        /// </summary>
        public override void ProzedurLöschen(int nummer)
        {
            int index = GetProzedurIndex(nummer);
            if (index == -1)
                return;

            // The remaining procedures are renumbered by position, as in DiagnoseLöschen. For
            // example, 1, 2 and 3 with 1 deleted become 1 and 2.
            _Prozeduren.RemoveAt(index);
            for (int i = 0; i < _Prozeduren.Count; ++i)
            {
                _Prozeduren[i] = (ProzedurCode)_Prozeduren[i].SetNummer(i + 1);
            }
        }
        
        /// <summary> Eine Abteilung als für den Patienten relevant markiert.
        /// </summary>
        public override AbteilungCode Abteilung(int abteilung)
        {
            // Lookup by department number. ToGrouperInput checks the returned code's IsEmpty, so
            // it skips numbers that have no department.
            return _Abteilungen.GetByNumber(abteilung);
        }

        /// <summary> Ändert für einen als Argument genannte Abteilung des Datensatzes den Code,
        /// sowie Aufnahme- und Entlassdatum.
        /// </summary>
        public override void AbteilungÄndern(int abteilungNummer, string neuerCode, DateTime neuesAufnahmedatum, DateTime neuesEntlassdatum)
        {
            // An unknown department number is ignored, as in ProzedurÄndern.
            int index = GetAbteilungIndex(abteilungNummer);
            if (index == -1)
                return;
            // A new code object replaces the old one, keeping the number and taking the new code
            // and both stay dates.
            _Abteilungen[index] = new AbteilungCode(abteilungNummer, neuerCode, neuesAufnahmedatum, neuesEntlassdatum);
        }

        /// <summary> Die Abteilungen des Patienten (schreibgeschützt).
        /// </summary>
        public override AbteilungCodes Abteilungen
        {
            get
            {
                return _Abteilungen.AsReadOnly();
            }
        }

        /// <summary>
        /// Löscht alle Abteilungen des Datensatzes.
        /// </summary>
        public override void AbteilungenLöschen()
        {
            _Abteilungen.Clear();
        }

        /// <summary> Fügt dem Datensatz eine Abteilung hinzu.
        /// </summary>
        public override void AbteilungHinzufügen(AbteilungCode code)
        {
            // No duplicate check is made, and the number comes from the code object.
            _Abteilungen.Add(code);
        }

        /// <summary>
        /// The first list position whose Nummer matches, or -1.
        /// </summary>
        private int GetAbteilungIndex(int abteilungNummer)
        {
            for (int i = 0; i < _Abteilungen.Count; ++i)
            {
                if (_Abteilungen[i].Nummer == abteilungNummer) return i;
            }
            return -1;
        }

        /// <summary>
        /// Löscht die genannte Abteilung aus dem Datensatz.
        /// Alle nachfolgenden Abteilungen behalten ihre Plätze in Vektor, die Nummer wird allerdings auf ensprechend
        /// geändert.
        /// </summary>
        public override void AbteilungLöschen(int abteilungNummer)
        {
            int index = GetAbteilungIndex(abteilungNummer);
            if (index == -1)
                return;

            // Departments are renumbered by changing Nummer on the stored objects themselves,
            // rather than by replacing them as diagnoses and procedures are. For example, 1, 2 and
            // 3 with 2 deleted become 1 and 2.
            _Abteilungen.RemoveAt(index);
            for (int i = 0; i < _Abteilungen.Count; ++i)
            {
                _Abteilungen[i].Nummer = i + 1;
            }
        }
        #endregion

        /// <summary> Erstellt eine Kopie des aktuellen Objektes. 
        /// </summary>
        public override IGroupableFall Clone()
        {
            // The object initializer runs through the public setters, so the copy raises its own
            // change notifications while it is being filled. The dates are copied through the
            // MitZeit properties, so both halves arrive in one step. Spec, Fach and Fach301 are
            // shared references, and the assigned GrouperInput override is not copied.
            // BehandlungImVerlegendenHausUnter24h copies the effective value, so a source whose
            // Aufnahmeanlass starts with "A" gives a copy whose stored flag is true. Geburtsdatum
            // is rebuilt to whole seconds, and its DateTimeKind becomes Unspecified.
            var copy = new Datensatz
            {
                Spec = Spec,
                Fallnummer = Fallnummer,
                AufnahmedatumMitZeit = AufnahmedatumMitZeit,
                EntlassdatumMitZeit = EntlassdatumMitZeit,
                Geburtsdatum = new DateTime(Geburtsdatum.Year, Geburtsdatum.Month, Geburtsdatum.Day, Geburtsdatum.Hour, Geburtsdatum.Minute, Geburtsdatum.Second),
                AlterJ = AlterJ,
                AlterT = AlterT,
                Verweildauer = Verweildauer,
                Urlaub = Urlaub,
                Geschlecht = Geschlecht,
                Aufnahmegewicht = Aufnahmegewicht,
                Beatmungsdauer = Beatmungsdauer,
                Entlassgrund = Entlassgrund,
                Aufnahmeanlass = Aufnahmeanlass,
                Aufnahmeart = Aufnahmeart,
                Aufnahmegrund = Aufnahmegrund,
                BehandlungImVerlegendenHausUnter24h = BehandlungImVerlegendenHausUnter24h,
                OriginalString = OriginalString,
                PatientName = PatientName,
                Abteilungstyp = Abteilungstyp,
                Baserate = Baserate,
                BaseratePflege = BaseratePflege,
                Entlassgrund3 = Entlassgrund3,
                Standort = Standort,
                Entgeltbereich = Entgeltbereich,
                Fach = Fach,
                Fach301 = Fach301,
                Fallzusammenführungsgrund = Fallzusammenführungsgrund,
                IKNR = IKNR,
                Patientennummer = Patientennummer
            };

            // Each entry is rebuilt as a new code object, so renumbering or editing on one record
            // does not touch the other. That matters for departments, because AbteilungLöschen
            // changes Nummer on the stored objects. Diagnoses carry over only number, code and
            // localisation.
            foreach (DiagnoseCode code in Diagnosen)
                copy.DiagnoseHinzufügen(new DiagnoseCode(code.Nummer, code.Code, code.Lokalisation));

            foreach (ProzedurCode code in Prozeduren)
                copy.ProzedurHinzufügen(new ProzedurCode(code.Nummer, code.Code, code.Lokalisation, code.Amtlich, code.NullableDatum));

            foreach (AbteilungCode code in Abteilungen)
                copy.AbteilungHinzufügen(new AbteilungCode(code.Nummer, code.Code, code.Aufnahmedatum, code.Entlassdatum));


            // The grouping result is rebuilt from the summary values the source exposes. All four
            // per-code output lists of the copy are empty. Ungrouped sources leave the copy's
            // GrouperOutput and GrouperOutputString null.
            if (IsGrouped)
            {
                copy.GrouperOutputString = GrouperOutputString;
                copy.GrouperOutput = new GrouperOutput(DRG, MDC, PCCL, GST, GLOS, GHMV, GAGEY, GAGED, GPDX, GADMW, GMOS,
                                                        GrouperOutput.Gmhls, GSDF, GSEX, GDX, GSRG, GDEPT, GENTRY, GADMMODE, GLEAVE,
                                                        Enumerable.Empty<DiagnoseGrouperOutput>(),
                                                        Enumerable.Empty<ProzedurGrouperOutput>(),
                                                        Enumerable.Empty<AbteilungGrouperOutput>(),
                                                        Enumerable.Empty<TagesentgeltGrouperOutput>());
            }

            return copy;
        }

        /// <summary>
        /// Ein Boolean-Wert, der angibt, ob zwischen Aufnahme und Entlassung weniger als 24 Stunden liegen.
        /// </summary>
        public override bool SameDay
        {
            // This is a span of under 24 hours, not a calendar-day check. For example, 22:00 to
            // 21:00 on the next day is 23 hours and gives true, while 08:00 to 08:00 on the next
            // day is exactly 24 and gives false. A discharge before the admission gives a negative
            // span and also true.
            get { return this._Entdat.Subtract(this._Aufdat).TotalHours < 24; }
        }

        /// <summary>
        /// Die ursprüngliche Zeichenfolge, in der der Datensatz übergeben wurde - falls das möglich ist.
        /// </summary>
        public override string OriginalString
        {
            get;
            set;
        }

        /// <summary>
        /// Die Zeichenfolge, die der Grouper ausgegeben hat.
        /// </summary>
        public override string GrouperOutputString
        {
            get;
            set;
        }

        #region private Member
        /// <summary>
        /// The input is built from the fields on every call, so edits to a returned object are lost
        /// on the next read. The only exception is the stored original, which is returned itself.
        /// </summary>
        private Zalvero.Grouper.GrouperInput ToGrouperInput()
        {
            if (_Original_GrouperInput != null)
                return _Original_GrouperInput;

            var grouperInput = new Zalvero.Grouper.GrouperInput();

            // The case number serves as the input's name.
            grouperInput.Name = _Fallnummer;
            // Geburtstag und andere Datumsfelder
            grouperInput.SetBirthdate(_Geburtsdatum);
            grouperInput.SetAdmissiondate(_Aufdat);
            grouperInput.SetLeavedate(_Entdat);
            // die normalen Felder sind textfelder
            grouperInput.Sex = _Geschlecht.ToString(CultureInfo.InvariantCulture).Trim();
            grouperInput.Los = _VWD.ToString(CultureInfo.InvariantCulture).Trim();
            // Nalos and Mhls are fixed values and are not taken from the record.
            grouperInput.Nalos = "0000";
            grouperInput.Mhls = "2";
            // SameDay is passed on as "1" or "0".
            grouperInput.Sdf = SameDay ? "1" : "0";
            grouperInput.Agey = _AlterJ.ToString(CultureInfo.InvariantCulture).Trim();
            grouperInput.Aged = _AlterT.ToString(CultureInfo.InvariantCulture).Trim();
            grouperInput.Lvd = _Urlaub.ToString(CultureInfo.InvariantCulture).Trim();
            grouperInput.Separation = _Entlassgrund.ToString(CultureInfo.InvariantCulture).Trim();
            grouperInput.Separation3 = _Entlassgrund3.ToString(CultureInfo.InvariantCulture).Trim();
            grouperInput.Admissionweight = _Aufnahmegewicht.ToString(CultureInfo.InvariantCulture).Trim();
            grouperInput.Hmv = _Beatmungsdauer.ToString(CultureInfo.InvariantCulture).Trim();
            // Aufnahmeart und Typ HFA, beides Integer-Werte
            grouperInput.Aufnahmeart = _Aufnahmeart;
            grouperInput.TypHfa = _TypHFA;

            // Aufnahmegrund is left-padded with zeros to at least four characters, and the first
            // two become AdmissionMode. For example, 101 gives "0101" and then "01", 1 gives
            // "0001" and then "00", and 12345 gives "12".
            string s = this.Aufnahmegrund.ToString(CultureInfo.InvariantCulture);
            while (s.Length < 4)
                s = "0" + s;
            grouperInput.AdmissionMode = s.Substring(0, 2);
            // Entry takes Aufnahmeanlass unchanged and may be null.
            grouperInput.Entry = Aufnahmeanlass;

            // Diagnosen
            for (int i = 1; i <= 100; ++i)
            {
                // Only diagnosis numbers 1 to 100 are passed on, so entries numbered outside that
                // range never reach the grouper.
                DiagnoseCode nd = _Diagnosen.GetByNumber(i);
                // Diagnosen immer setzen, damit die einmal gesetzten gelöscht werden
                grouperInput.SetDiagnose(i, nd);
            }

            // Prozeduren
            for (int i = 1; i <= 999; ++i)
            {
                // Only procedure numbers 1 to 999 are considered, and each slot is written,
                // including empty ones.
                ProzedurCode np = _Prozeduren.GetByNumber(i);
                // Prozeduren immer setzen, damit die einmal gesetzten gelöscht werden
                grouperInput.SetProzedur(i, np);
            }

            // Department slots 1 to 10000 are each looked up, whatever the list holds. Unlike
            // diagnoses and procedures, only slots with a department are written.
            for (int i = 1; i <= 10000; ++i)
            {
                AbteilungCode ad = _Abteilungen.GetByNumber(i);
                if (!ad.IsEmpty) grouperInput.SetAbteilung(i, ad);
            }

            return grouperInput;
        }

        /// <summary>
        /// The getter builds the input on each access. Assigning a value makes the getter return
        /// that object from then on, and assigning null returns it to building from the fields.
        /// </summary>
        public override GrouperInput GrouperInput
        {
            get
            {
                return ToGrouperInput();
            }
            set
            {
                _Original_GrouperInput = value;
            }
        }
        #endregion

        /// <summary>
        /// XmlConvert uses this mode when ReadXml parses the three case dates, so they come back as
        /// UTC values.
        /// </summary>
        internal static XmlDateTimeSerializationMode XmlDateFormat
        {
            get
            {
                return XmlDateTimeSerializationMode.Utc;
            }
        }

        /// <summary>
        /// The reader must be positioned on a Fall start element, optionally after whitespace. On
        /// the closing Faelle tag the method returns null, which marks the end of the list to a
        /// caller that reads cases in a loop. Each child is read with ReadElementString under a
        /// fixed name, so the children must appear in exactly this order. A missing or misplaced
        /// element makes XmlReader throw, and a malformed number makes XmlConvert throw. Name,
        /// Standort, Entgeltbereich, Patientennummer and Entlassgrund3 are not read.
        /// </summary>
        public static Datensatz ReadXml(XmlReader reader, Func<string, IGrouperSpezifikation> specFunc)
        {
            System.Guard.ThrowIfNull(reader, "reader");
            System.Guard.ThrowIfNull(specFunc, "specFunc");

            var fall = new Datensatz();
            // Only whitespace nodes are skipped here. A comment or any other node before Fall
            // reaches ReadStartElement and fails there.
            while (reader.NodeType == XmlNodeType.Whitespace)
            {
                reader.Read();
            }

            // Both the name and the node type are checked, so only the closing Faelle tag ends the
            // list. A Faelle start element falls through to ReadStartElement and fails.
            if (reader.Name.Equals("Faelle", StringComparison.OrdinalIgnoreCase) && reader.NodeType == XmlNodeType.EndElement)
            {
                return null;
            }

            reader.ReadStartElement("Fall");
            fall.Fallnummer = reader.ReadElementString("Fallnummer");
            // Both dates are set through the MitZeit properties, so date and time of day are taken
            // together from one value.
            fall.AufnahmedatumMitZeit = XmlConvert.ToDateTime(reader.ReadElementString("Aufnahmedatum"), XmlDateFormat);
            fall.EntlassdatumMitZeit = XmlConvert.ToDateTime(reader.ReadElementString("Entlassdatum"), XmlDateFormat);
            fall.Geburtsdatum = XmlConvert.ToDateTime(reader.ReadElementString("Geburtsdatum"), XmlDateFormat);
            fall.Verweildauer = XmlConvert.ToInt32(reader.ReadElementString("VWD"));
            fall.Urlaub = XmlConvert.ToInt32(reader.ReadElementString("Urlaub"));
            fall.AlterJ = XmlConvert.ToInt32(reader.ReadElementString("AlterJ"));
            fall.AlterT = XmlConvert.ToInt32(reader.ReadElementString("AlterT"));
            fall.Geschlecht = XmlConvert.ToInt32(reader.ReadElementString("Geschlecht"));
            fall.Aufnahmegewicht = XmlConvert.ToInt32(reader.ReadElementString("Aufnahmegewicht"));
            fall.Entlassgrund = XmlConvert.ToInt32(reader.ReadElementString("Entlassgrund"));
            fall.Aufnahmeart = XmlConvert.ToInt32(reader.ReadElementString("Aufnahmeart"));
            fall.Aufnahmegrund = XmlConvert.ToInt32(reader.ReadElementString("Aufnahmegrund"));
            fall.Aufnahmeanlass = reader.ReadElementString("Aufnahmeanlass");
            fall.Abteilungstyp = XmlConvert.ToInt32(reader.ReadElementString("TypHFA")); 
            fall.Beatmungsdauer = XmlConvert.ToInt32(reader.ReadElementString("Beatmungsdauer"));
            // XmlConvert expects the XML number format, so the decimal separator is a period
            // whatever the current culture.
            fall.Baserate = XmlConvert.ToDouble(reader.ReadElementString("Baserate")); 
            fall.BaseratePflege = XmlConvert.ToDouble(reader.ReadElementString("BaseratePflege")); 
            // Each list is emptied before its XML section is read, so the codes read become the
            // whole list.
            fall.DiagnosenLöschen();
            ReadDiagnoseCodeCollectionXml(reader, fall);
            fall.ProzedurenLöschen();
            ReadProzedurCodeCollectionXml(reader, fall);
            fall.AbteilungenLöschen();
            ReadAbteilungCodeCollectionXml(reader, fall);

            // The reader advances at least one node before the first test, then keeps going until
            // it stands on a Grouper start element or the Fall end tag. Any other nodes after the
            // department list are passed over.
            do
            {
                reader.Read();
            }
            while (!FallXmlZuEnde(reader));

            // The grouping block is optional. Without it, Spec and GrouperOutput stay null.
            if (reader.Name == "Grouper")
            {
                // The Grouper element's text is passed to specFunc, which turns it into the spec
                // object. The remaining elements follow in a fixed order, each required.
                string spec = reader.ReadElementString("Grouper");
                string drg = reader.ReadElementString("DRG");
                string gst = reader.ReadElementString("GST");
                string mdc = reader.ReadElementString("MDC");
                string gaged = reader.ReadElementString("GAGED");
                string gagey = reader.ReadElementString("GAGEY");
                string gsex = reader.ReadElementString("GSEX");
                string glos = reader.ReadElementString("GLOS");
                string gsdf = reader.ReadElementString("GSDF");
                string gmos = reader.ReadElementString("GMOS");
                string gadmw = reader.ReadElementString("GADMW");
                string ghmv = reader.ReadElementString("GHMV");
                string gpdx = reader.ReadElementString("GPDX");
                string gdx = reader.ReadElementString("GDX");
                string gsrg = reader.ReadElementString("GSRG");
                string gdept = reader.ReadElementString("GDEPT");
                string pccl = reader.ReadElementString("PCCL");
                string gentry = reader.ReadElementString("GENTRY");
                string gadmmode = reader.ReadElementString("GADMMODE");
                string gmhls = reader.ReadElementString("GMHLS");
                string gleave = reader.ReadElementString("GLEAVE");
                fall.Spec = specFunc(spec);
                // The constructor arguments are in a different order from the read order, for
                // example pccl is third. Any change to the signature has to keep this positional
                // mapping. No per-code results are stored, and GrouperOutputString stays unset.
                fall.GrouperOutput = new GrouperOutput(drg, mdc, pccl, gst, glos, ghmv, gagey, gaged, gpdx, gadmw, gmos, gmhls, gsdf, gsex, gdx, gsrg, gdept, gentry, gadmmode, gleave, Enumerable.Empty<DiagnoseGrouperOutput>(),
                    Enumerable.Empty<ProzedurGrouperOutput>(),
                    Enumerable.Empty<AbteilungGrouperOutput>(),
                    Enumerable.Empty<TagesentgeltGrouperOutput>());
            }
            // Consumes the closing Fall tag, so the reader stands after this case for the next
            // call.
            reader.ReadEndElement();
            return fall;
        }

        /// <summary>
        /// Reads the "Diagnosen" section with room for 100 slots, then adds each filled slot in
        /// ascending number order. The slot number becomes the diagnosis number, so gaps in the XML
        /// remain as gaps.
        /// </summary>
        private static void ReadDiagnoseCodeCollectionXml(XmlReader reader, IFall fall)
        {
            var read = AbstractCode.ReadCodeCollectionXml(reader, "Diagnosen", 100);
            for (int i = 1; i <= 100; ++i)
            {
                if (read.HasValues(i))
                {
                    var code = new DiagnoseCode(i, read.GetCode(i), read.GetLokalisation(i));
                    fall.DiagnoseHinzufügen(code);
                }
            }
        }

        private static void ReadProzedurCodeCollectionXml(XmlReader reader, IFall fall)
        {
            // Procedures are read into up to 999 slots and each carries its date. This constructor
            // gets no official-flag argument.
            var read = AbstractCode.ReadCodeCollectionXml(reader, "Prozeduren", 999);
            for (int i = 1; i <= 999; ++i)
            {
                if (read.HasValues(i))
                {
                    var code = new ProzedurCode(i, read.GetCode(i), read.GetLokalisation(i), read.GetDatum(i));
                    fall.ProzedurHinzufügen(code);
                }
            }
        }


        /// <summary>
        /// These are the two nodes the scan after the code lists stops at: the optional grouping
        /// block or the end of the case.
        /// </summary>
        private static bool FallXmlZuEnde(XmlReader reader)
        {
            return ((reader.NodeType == XmlNodeType.Element && reader.Name == "Grouper") ||
                    (reader.NodeType == XmlNodeType.EndElement && reader.Name == "Fall"));
        }

        private static void ReadAbteilungCodeCollectionXml(XmlReader reader, IFall fall)
        {
            // The department reader takes no slot count, and filled slots 1 to 10000 are taken
            // over with their stay dates. The slot number becomes the department number.
            var read = AbteilungCode.ReadCodeCollectionXml(reader, "Abteilungen");
            for (int i = 1; i <= 10000; ++i)
            {
                if (read.HasValues(i))
                {
                    var code = new AbteilungCode(i, read.GetCode(i), read.GetAufnahmedatum(i), read.GetEntlassdatum(i));
                    fall.AbteilungHinzufügen(code);
                }
            }
        }
    }

}
