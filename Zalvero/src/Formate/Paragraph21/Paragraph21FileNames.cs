/*
 * Finds a folder's input files by name fragment and publishes each path found through a string
 * property that raises PropertyChanged, so a bound view can follow a scan. The static arrays hold
 * the fragments to look for and, for some lookups, fragments that rule a file out. ScanDirectory
 * hands these arrays to IOHelper one lookup at a time and assigns each result to its property.
 * Every property reads back an empty string instead of null. The instance keeps its paths between
 * scans, and each scan assigns every one of them again.
 */
using System.ComponentModel;
using System.IO;
using Zalvero.Common;

namespace Zalvero.Formate.Paragraph21
{
    /// <summary>
    /// Die Liste der Dateinamen der Paragraph 21 enthält einmalig Suchbegriffe fuer jede Datei methodenuebergreifend.</summary>
    public class Paragraph21FileNames : INotifyPropertyChanged
    {
        /// <summary>
        /// For Fab, Fall, Icd, Ops and Entgelte the _Intern fragment is listed ahead of the plain
        /// one, and the helper receives the whole array in that order.
        /// </summary>
        private static readonly
            string[] FabNames = { "Fab_Intern", "Fab" };
        /// <summary>
        /// Fall is a substring of Fallstatus, since Fallstatus.csv contains both strings. For that
        /// reason the Fall lookup receives FallStatusNames as its exclusion list.
        /// </summary>
        private static readonly
            string[] FallNames = { "Fall_Intern", "Fall" };
        private static readonly
            string[] IcdNames = { "Icd_Intern", "Icd" };
        private static readonly
            string[] OpsNames = { "Ops_Intern", "Ops" };
        private static readonly
            string[] AbrechnungNames = { "Abrechnung" };
        private static readonly
            string[] AusbildungNames = { "Ausbildung" };
        private static readonly
            string[] EntgelteNames = { "Entgelte_Intern", "Entgelt" };
        private static readonly
            string[] InfoNames = { "Info" };
        /// <summary>
        /// The trailing dot is part of the fragment. Kosten.csv contains Kosten. but
        /// Kostenmodul.csv does not, which keeps the Kosten and Kostenmodul lookups apart.
        /// </summary>
        private static readonly
            string[] KostenNames = { "Kosten." };
        /// <summary>
        /// Only the Kosten lookup receives this array, as names to reject. The same string is the
        /// search fragment of Ausbildungskosten and, through AusbildungskostenNames, the exclusion
        /// for Ausbildung.
        /// </summary>
        private static readonly
            string[] KostenExcludedNames = { "Ausbildungskosten" };
        private static readonly
            string[] KostenmodulNames = { "Kostenmodul" };
        private static readonly
            string[] KrankenhausNames = { "Krankenhaus" };
        /// <summary>
        /// Krankenhausstruktur contains Krankenhaus, so a name such as Krankenhausstruktur.csv
        /// would match the Krankenhaus fragment as well unless it were excluded here.
        /// </summary>
        private static readonly
            string[] KrankenhausExcludedNames = { "Krankenhausstruktur" };
        private static readonly
            string[] FusionenNames = { "Fusion" };
        private static readonly
            string[] AusbildungskostenNames = { "Ausbildungskosten" };
        private static readonly
            string[] LeiNames = { "Lei" };
        private static readonly
            string[] ModellvorhabenNames = { "Modellvorhaben" };
        private static readonly
            string[] FallStatusNames = { "Fallstatus" };
        private static readonly
            string[] PflegepersonalNames = { "Pflege" };
        private static readonly
            string[] StandorteNames = { "Standort" };
        /// <summary>
        /// Rejects Standorte candidates whose name also contains Arzt, as Arztquali_Standort.csv
        /// would. That name also carries the Arztquali fragment used for ArztQualifikationStandort.
        /// </summary>
        private static readonly
            string[] StandorteExcludedNames = { "Arzt" };
        /// <summary>
        /// Two fragments for one property, handed to the helper in the order shown, with no
        /// exclusion list.
        /// </summary>
        private static readonly
            string[] StrukturFachabteilungenNames = { "Struktur", "Fach" };
        private static readonly
            string[] SelteneErkrankungenNames = { "Selten" };
        /// <summary>
        /// Arztquali and Arztpers both begin with Arzt, which is also the Standorte exclusion
        /// fragment.
        /// </summary>
        private static readonly
            string[] ArztQualifikationStandortNames = { "Arztquali" };
        private static readonly
            string[] ArztpersonalNames = { "Arztpers" };

        /// <summary>
        /// Backing fields start as null and stay null until a scan or a caller assigns them. The
        /// getters turn that null into an empty string.
        /// </summary>
        private string fallStatus;
        private string pflegepersonal;
        private string modellvorhaben;
        private string lei;
        private string krankenhaus;
        private string kostenmodul;
        private string kosten;
        private string info;
        private string fusionen;
        private string ausbildungskosten;
        private string ausbildung;
        private string abrechnung;
        private string zalvero;
        private string entgelte;
        private string ops;
        private string icd;
        private string fab;
        private string fall;
        private string standorte;
        private string strukturFachabteilungen;
        private string selteneErkrankungen;
        private string arztQualifikationStandort;
        private string arztpersonal;

        /// <summary>
        /// Every path property follows this pattern. The setter compares with string ==, an ordinal
        /// value comparison, and returns without an event when nothing changed. The check runs on
        /// the raw field, so assigning an empty string to a still-null field raises PropertyChanged
        /// even though the getter returns an empty string both before and after.
        /// </summary>
        public string Fall
        {
            get { return fall ?? string.Empty; }
            set
            {
                if (fall == value) return;
                fall = value;
                this.OnPropertyChanged(nameof(Fall));
            }
        }

        public string Fab
        {
            get { return fab ?? string.Empty; }
            set
            {
                if (fab == value) return;
                fab = value;
                this.OnPropertyChanged(nameof(Fab));
            }
        }

        public string Icd
        {
            get { return icd ?? string.Empty; }
            set
            {
                if (icd == value) return;
                icd = value;
                this.OnPropertyChanged(nameof(Icd));
            }
        }

        public string Ops
        {
            get { return ops ?? string.Empty; }
            set
            {
                if (ops == value) return;
                ops = value;
                this.OnPropertyChanged(nameof(Ops));
            }
        }

        public string Entgelte
        {
            get { return entgelte ?? string.Empty; }
            set
            {
                if (entgelte == value) return;
                entgelte = value;
                this.OnPropertyChanged(nameof(Entgelte));
            }
        }

        /// <summary>
        /// The only property without a fragment array or a lookup of its own.
        /// </summary>
        public string Zalvero
        {
            get { return zalvero ?? string.Empty; }
            set
            {
                if (zalvero == value) return;
                zalvero = value;
                this.OnPropertyChanged(nameof(Zalvero));
            }
        }

        public string Abrechnung
        {
            get { return abrechnung ?? string.Empty; }
            set
            {
                if (abrechnung == value) return;
                abrechnung = value;
                this.OnPropertyChanged(nameof(Abrechnung));
            }
        }

        public string Ausbildung
        {
            get { return ausbildung ?? string.Empty; }
            set
            {
                if (ausbildung == value) return;
                ausbildung = value;
                this.OnPropertyChanged(nameof(Ausbildung));
            }
        }

        /// <summary>
        /// Filled by its own lookup. Because Ausbildungskosten contains Ausbildung, the same
        /// fragment also serves as the exclusion list of the Ausbildung lookup.
        /// </summary>
        public string Ausbildungskosten
        {
            get { return ausbildungskosten ?? string.Empty; }
            set
            {
                if (ausbildungskosten == value) return;
                ausbildungskosten = value;
                this.OnPropertyChanged(nameof(Ausbildungskosten));
            }
        }

        public string Fusionen
        {
            get { return fusionen ?? string.Empty; }
            set
            {
                if (fusionen == value) return;
                fusionen = value;
                this.OnPropertyChanged(nameof(Fusionen));
            }
        }

        public string Info
        {
            get { return info ?? string.Empty; }
            set
            {
                if (info == value) return;
                info = value;
                this.OnPropertyChanged(nameof(Info));
            }
        }

        public string Krankenhaus
        {
            get { return krankenhaus ?? string.Empty; }
            set
            {
                if (krankenhaus == value) return;
                krankenhaus = value;
                this.OnPropertyChanged(nameof(Krankenhaus));
            }
        }

        public string Kosten
        {
            get { return kosten ?? string.Empty; }
            set
            {
                if (kosten == value) return;
                kosten = value;
                this.OnPropertyChanged(nameof(Kosten));
            }
        }

        public string Kostenmodul
        {
            get { return kostenmodul ?? string.Empty; }
            set
            {
                if (kostenmodul == value) return;
                kostenmodul = value;
                this.OnPropertyChanged(nameof(Kostenmodul));
            }
        }

        public string Lei
        {
            get { return lei ?? string.Empty; }
            set
            {
                if (lei == value) return;
                lei = value;
                this.OnPropertyChanged(nameof(Lei));
            }
        }

        public string Modellvorhaben
        {
            get { return modellvorhaben ?? string.Empty; }
            set
            {
                if (modellvorhaben == value) return;
                modellvorhaben = value;
                this.OnPropertyChanged(nameof(Modellvorhaben));
            }
        }

        public string Pflegepersonal
        {
            get { return pflegepersonal ?? string.Empty; }
            set
            {
                if (pflegepersonal == value) return;
                pflegepersonal = value;
                this.OnPropertyChanged(nameof(Pflegepersonal));
            }
        }

        public string FallStatus
        {
            get { return fallStatus ?? string.Empty; }
            set
            {
                if (fallStatus == value) return;
                fallStatus = value;
                this.OnPropertyChanged(nameof(FallStatus));
            }
        }

        public string Standorte
        {
            get { return standorte ?? string.Empty; }
            set
            {
                if (standorte == value) return;
                standorte = value;
                this.OnPropertyChanged(nameof(Standorte));
            }
        }

        public string StrukturFachabteilungen
        {
            get { return strukturFachabteilungen ?? string.Empty; }
            set
            {
                if (strukturFachabteilungen == value) return;
                strukturFachabteilungen = value;
                this.OnPropertyChanged(nameof(StrukturFachabteilungen));
            }
        }

        public string SelteneErkrankungen
        {
            get { return selteneErkrankungen ?? string.Empty; }
            set
            {
                if (selteneErkrankungen == value) return;
                selteneErkrankungen = value;
                this.OnPropertyChanged(nameof(SelteneErkrankungen));
            }
        }

        public string ArztQualifikationStandort
        {
            get { return arztQualifikationStandort ?? string.Empty; }
            set
            {
                if (arztQualifikationStandort == value) return;
                arztQualifikationStandort = value;
                this.OnPropertyChanged(nameof(ArztQualifikationStandort));
            }
        }

        public string Arztpersonal
        {
            get { return arztpersonal ?? string.Empty; }
            set
            {
                if (arztpersonal == value) return;
                arztpersonal = value;
                this.OnPropertyChanged(nameof(Arztpersonal));
            }
        }

        /// <summary>
        /// Raised synchronously from each setter that changes a value. When there is no subscriber,
        /// the null-conditional call does nothing.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Virtual so a derived class can intercept every notification in one place. The name-based
        /// overload below funnels into it.
        /// </summary>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            this.PropertyChanged?.Invoke(this, e);
        }
        /// <summary>
        /// CallerMemberName supplies the calling member's name when no argument is given. The
        /// setters here pass nameof explicitly, which yields the same property name.
        /// </summary>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>Sucht nach Dateien in <paramref name="directory"/> und <br/>
        /// weist sie den Paragraph21FileNames-Eigenschaften zu.</summary>
        public void ScanDirectory(DirectoryInfo directory)
        {
            // The check runs before FullName is read. Dereferencing a null argument there would
            // otherwise throw a NullReferenceException instead.
            Guard.ThrowIfNull(directory, nameof(directory));

            // Only the full path is used, so both overloads run the same lookups and assign the
            // same properties.
            this.ScanDirectory(directory.FullName);
        }

        /// <summary>Sucht nach Dateien in <paramref name="directory"/> und <br/>
        /// weist sie den Paragraph21FileNames-Eigenschaften zu.</summary>
        public void ScanDirectory(string directory)
        {
            // The argument check comes before every assignment, so if it throws, no property has
            // changed yet.
            Guard.ThrowIfNullOrWhiteSpace(directory, nameof(directory));

            // Lookups run one after another, and each assignment raises its event at once. A
            // handler that reads other properties mid-scan sees a mix of new and previous paths.
            // If a lookup throws, properties assigned before it keep their new values and the rest
            // keep their old ones.
            this.Fab = IOHelper.FindCsvFileFromNameFragment(directory, FabNames, SearchOption.TopDirectoryOnly);
            this.Fall = IOHelper.FindCsvFileFromNameFragment(directory, FallNames, FallStatusNames, SearchOption.TopDirectoryOnly);
            this.Icd = IOHelper.FindCsvFileFromNameFragment(directory, IcdNames, SearchOption.TopDirectoryOnly);
            this.Ops = IOHelper.FindCsvFileFromNameFragment(directory, OpsNames, SearchOption.TopDirectoryOnly);

            // Zalvero is never looked up in the folder. Each scan resets it to empty, which
            // clears any value assigned from outside.
            this.Zalvero = string.Empty;

            this.Abrechnung = IOHelper.FindCsvFileFromNameFragment(directory, AbrechnungNames, SearchOption.TopDirectoryOnly);
            // Ausbildungskosten.csv contains Ausbildung, which is why AusbildungskostenNames is
            // passed here as the exclusion list.
            this.Ausbildung = IOHelper.FindCsvFileFromNameFragment(directory, AusbildungNames, AusbildungskostenNames, SearchOption.TopDirectoryOnly);
            this.Entgelte = IOHelper.FindCsvFileFromNameFragment(directory, EntgelteNames, SearchOption.TopDirectoryOnly);
            this.Info = IOHelper.FindCsvFileFromNameFragment(directory, InfoNames, SearchOption.TopDirectoryOnly);
            // Kosten, Krankenhaus and Standorte go through the general helper with an explicit
            // "*.csv" pattern because they pass an exclusion list. Fall and Ausbildung pass one too
            // (Fallstatus, Ausbildungskosten) and still take *.txt. The other lookups pass none.
            this.Kosten = IOHelper.FindFileFromNameFragment(directory, "*.csv", KostenNames, KostenExcludedNames, SearchOption.TopDirectoryOnly);
            this.Kostenmodul = IOHelper.FindCsvFileFromNameFragment(directory, KostenmodulNames, SearchOption.TopDirectoryOnly);
            this.Krankenhaus = IOHelper.FindFileFromNameFragment(directory, "*.csv", KrankenhausNames, KrankenhausExcludedNames, SearchOption.TopDirectoryOnly);
            this.Fusionen = IOHelper.FindCsvFileFromNameFragment(directory, FusionenNames, SearchOption.TopDirectoryOnly);
            // Searches with the same string that the Kosten lookup above rejects through
            // KostenExcludedNames.
            this.Ausbildungskosten = IOHelper.FindCsvFileFromNameFragment(directory, AusbildungskostenNames, SearchOption.TopDirectoryOnly);
            this.Lei = IOHelper.FindCsvFileFromNameFragment(directory, LeiNames, SearchOption.TopDirectoryOnly);
            this.Modellvorhaben = IOHelper.FindCsvFileFromNameFragment(directory, ModellvorhabenNames, SearchOption.TopDirectoryOnly);
            // Searches with FallStatusNames, the same array the Fall lookup passes as its
            // exclusion list.
            this.FallStatus = IOHelper.FindCsvFileFromNameFragment(directory, FallStatusNames, SearchOption.TopDirectoryOnly);
            this.Pflegepersonal = IOHelper.FindCsvFileFromNameFragment(directory, PflegepersonalNames, SearchOption.TopDirectoryOnly);
            this.Standorte = IOHelper.FindFileFromNameFragment(directory, "*.csv", StandorteNames, StandorteExcludedNames, SearchOption.TopDirectoryOnly);
            this.StrukturFachabteilungen = IOHelper.FindCsvFileFromNameFragment(directory, StrukturFachabteilungenNames, SearchOption.TopDirectoryOnly);
            this.SelteneErkrankungen = IOHelper.FindCsvFileFromNameFragment(directory, SelteneErkrankungenNames, SearchOption.TopDirectoryOnly);
            this.ArztQualifikationStandort = IOHelper.FindCsvFileFromNameFragment(directory, ArztQualifikationStandortNames, SearchOption.TopDirectoryOnly);
            // This is the scan's last assignment, so a handler reacting to this property's event
            // sees every other path already updated. Moving it earlier in the sequence would break
            // that.
            this.Arztpersonal = IOHelper.FindCsvFileFromNameFragment(directory, ArztpersonalNames, SearchOption.TopDirectoryOnly);
        }
    }
}
