/*
 * Backs a wizard page where the user picks the input CSV files of a Paragraph21 data set, the
 * output zip and mapping paths, and optionally a PGP public key for encryption. The constructor
 * loads each *.key file beside the executable that reads as a public key into PgpKeys, and
 * preselects the first one. DevExpress POCO conventions make the virtual properties notify and
 * call the matching On...Changed methods. So changing the Fall file or the Entgeltbereich filter
 * re-reads the Fall file to decide whether the Pflegepersonal and Standorte files are required,
 * and marks their labels. When the wizard moves forward, ValidationErrors runs: any error blocks
 * the step, otherwise the chosen names, key and filter-derived flags go to the parent
 * WizardViewModel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using Zalvero.Formate.Paragraph21;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using Zalvero.Common;
using System.IO;
using SBPGPKeys;
using SBUtils;

namespace Zalvero.CryptoTool
{
    public class FileNamesPageViewModel : WizardPageBase, ISupportWizardNextCommand
    {
        /// <summary>
        /// Dialog filters use the description|pattern pair format of file dialogs; each offers its
        /// own file type first and then all files.
        /// </summary>
        public const string CsvFilter = "CSV-Dateien (*.csv)|*.csv|Alle Dateien (*.*)|*.*";
        public const string ZipFilter = "Zip-Archive (*.zip)|*.zip|Alle Dateien (*.*)|*.*";
        public const string PgpKeyFilter = "PGP-Schlüssel (*.key)|*.key|Alle Dateien (*.*)|*.*";
        /// <summary>
        /// Unmarked base texts for the two conditional file labels; the On...Changed handlers build
        /// the bound labels from these.
        /// </summary>
        private const string LabelPflegepersonal = "Datei Pflegepersonal:";
        private const string LabelStandorte = "Datei Standorte:";

        /// <summary>
        /// Starts unmarked because PflegepersonalRequired starts false.
        /// </summary>
        public virtual string PflegepersonalLabel { get; set; } = LabelPflegepersonal;

        public virtual string StandorteLabel { get; set; } = LabelStandorte;

        public FileNamesPageViewModel()
        {
            CanNext = false;

            // Registers the PGP library's license before any of its types are used; ReadPgpKeyInfo
            // uses them in the loop right below.
            SBUtils.__Global.SetLicenseKey("YOUR-SECUREBLACKBOX-LICENSE-KEY");

            PgpKeys = new ObservableCollection<PgpKey>();

            // Keys are looked up in the folder of the running executable, not the working
            // directory, so key files placed next to the program are found wherever it is started
            // from.
            string path = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            App.ErrorLog.LogMessage("Suche nach GPG-Schlüsseln in Verzeichnis " + path);

            // A file that fails to load yields null from ReadPgpKeyInfo and is skipped, so one bad
            // .key file does not stop the others; list order follows Directory.GetFiles.
            foreach (var file in Directory.GetFiles(path, "*.key"))
            {
                var pgpKey = ReadPgpKeyInfo(file);

                if (pgpKey != null)
                    PgpKeys.Add(pgpKey);
            }

            // The change handler is attached to this instance; the Fall-driven requirement checks
            // run from its events.
            P21Files = new Paragraph21FileNames();
            P21Files.PropertyChanged += P21Files_PropertyChanged;
            // Encryption is offered only when at least one key loaded. With keys present, the
            // first is preselected and encryption switched on. With none, Encrypt stays false, so
            // validation does not demand a key.
            CanEncrypt = PgpKeys.Count > 0;

            if (PgpKeys.Count > 0)
            {
                SelectedPgpKey = PgpKeys[0];
                Encrypt = true;
            }
        }

        /// <summary>
        /// Only a changed Fall path matters here, since both requirement flags are derived from the
        /// Fall file's contents; assigning the flags then updates the labels through the POCO
        /// change callbacks.
        /// </summary>
        private void P21Files_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Paragraph21FileNames.Fall))
            {
                PflegepersonalRequired = IsPflegepersonalRequired();
                StandorteRequired = IsStandorteRequired();
            }
        }

        /// <summary>
        /// Loads a public key file and returns its path together with the name of its first user
        /// ID. Any failure while loading the file or reading that first user ID is logged and
        /// turned into null, so callers need only a null check.
        /// </summary>
        internal static PgpKey ReadPgpKeyInfo(string fileName)
        {
            try
            {
                // The key object is disposed when the block ends, including on the return; only
                // the path and name strings are kept.
                using (var pgpCtrl = new TElPGPPublicKey())
                {
                    pgpCtrl.LoadFromFile(fileName);
                    var displayName = pgpCtrl.UserIDs[0].Name;

                    return new PgpKey
                    {
                        FileName = fileName,
                        DisplayName = displayName
                    };
                    
                }
            }
            catch (Exception ex)
            {
                App.ErrorLog.LogMessage($"Fehler beim Laden von {fileName}:");
                App.ErrorLog.LogError(ex);
                return null;
            }
        }

        /// <summary>
        /// Kept outside P21Files; set by BrowseDirectory or BrowseStationen, and checked by
        /// validation only when non-blank.
        /// </summary>
        public virtual string Stationen { get; set; }

        public virtual Paragraph21FileNames P21Files { get; set; }

        public virtual string OutputZipFileName { get; set; }

        /// <summary>
        /// User choice that ValidationErrors checks on its own, but GetFileNames passes it on only
        /// when AllowMapping is also true.
        /// </summary>
        public virtual bool CreateMapping { get; set; }

        public virtual string OutputProtokollFileName { get; set; }

        /// <summary>
        /// Changing it calls OnEntgeltbereichFilterChanged through the POCO convention; OnGoForward
        /// maps it to the parent's MitDrg, MitPsy and MitPia flags.
        /// </summary>
        public virtual EntgeltbereichFilter EntgeltbereichFilter { get; set; }

        /// <summary>
        /// Only the Pflegepersonal rule depends on the filter (NurPsy turns it off); the Standorte
        /// rule ignores the filter, so that flag is not recomputed here.
        /// </summary>
        protected void OnEntgeltbereichFilterChanged(EntgeltbereichFilter oldValue)
        {
            this.PflegepersonalRequired = this.IsPflegepersonalRequired();
        }

        /// <summary>
        /// Becomes true once any key is available, at startup or through BrowsePgpKey; nothing in
        /// this class sets it back to false.
        /// </summary>
        public virtual bool CanEncrypt { get; set; }

        public virtual bool Encrypt { get; set; }

        public virtual ObservableCollection<PgpKey> PgpKeys { get; set; }

        public virtual PgpKey SelectedPgpKey { get; set; }

        /// <summary>
        /// Gates both the mapping save dialog and whether CreateMapping is passed on; this class
        /// only reads it.
        /// </summary>
        public virtual bool AllowMapping { get; set; }

        public virtual bool KeepZip { get; set; }

        /// <summary>
        /// Lets the user add a key from any location. On success the key is appended, selected, and
        /// encryption is enabled; picking a file that is already listed adds a second entry for it.
        /// If the file does not read as a key, ReadPgpKeyInfo logs and returns null, and nothing
        /// changes.
        /// </summary>
        [Command(Name = "BrowsePgpKeyCommand")]
        public void BrowsePgpKey()
        {
            var fileDialog = this.GetService<IOpenFileDialogService>();
            fileDialog.Filter = PgpKeyFilter;
            fileDialog.Title = "PGP-Schlüssel auswählen...";

            if (fileDialog.ShowDialog())
            {
                var filename = fileDialog.GetFullFileName();

                try
                {
                    var pgpKey = ReadPgpKeyInfo(filename);

                    if (pgpKey != null)
                    {
                        this.PgpKeys.Add(pgpKey);

                        this.SelectedPgpKey = pgpKey;
                        this.CanEncrypt = true;
                        this.Encrypt = true;
                    }
                }
                catch (Exception ex)
                {
                    App.ErrorLog.LogError(ex);
                    this.GetService<IMessageBoxService>().ShowMessage("Kein gültiger PGP-Schlüssel",
                        "Fehler",
                        MessageButton.OK, MessageIcon.Error);
                }
            }
        }

        /// <summary>
        /// Fills the page from one folder. ScanDirectory sets the individual file paths, Stationen
        /// is found by a name fragment, and the output zip and mapping file default to P21.zip and
        /// Mapping.csv in that folder, overwriting earlier choices. If ScanDirectory changes Fall,
        /// the requirement flags are recomputed through the change handler.
        /// </summary>
        [Command(Name = "BrowseFolderCommand")]
        public void BrowseDirectory()
        {
            var folderBrowserDialog = this.GetService<IFolderBrowserDialogService>();

            if (folderBrowserDialog.ShowDialog())
            {
                var directory = folderBrowserDialog.ResultPath;

                this.P21Files.ScanDirectory(directory);
                this.Stationen = IOHelper.FindCsvFileFromNameFragment(directory, new[] { "Stationen" });
                this.OutputZipFileName = Path.Combine(directory, "P21.zip");
                this.OutputProtokollFileName = Path.Combine(directory, "Mapping.csv");
            }
        }

        /// <summary>
        /// Collects every problem instead of stopping at the first, so OnGoForward can show them
        /// all together. Fall, FAB, ICD, OPS and Entgelte must be given and must exist.
        /// Pflegepersonal and Standorte must be given only while their Required flag is set. The
        /// other checked files are optional but must exist when given. A blank or whitespace-only
        /// path counts as not given.
        /// </summary>
        public List<string> ValidationErrors()
        {
            var errors = new List<string>();

            if (string.IsNullOrWhiteSpace(this.P21Files.Fall))
                errors.Add("Geben Sie einen Dateinamen für die Fall.csv an.");
            else
            {
                if (!File.Exists(this.P21Files.Fall))
                    errors.Add("Die angegebene Fall.csv wurde nicht gefunden.");
            }

            if (string.IsNullOrWhiteSpace(this.P21Files.Fab))
                errors.Add("Geben Sie einen Dateinamen für die FAB.csv an.");
            else
            {
                if (!File.Exists(this.P21Files.Fab))
                    errors.Add("Die angegebene FAB.csv wurde nicht gefunden.");
            }

            if (string.IsNullOrWhiteSpace(this.P21Files.Icd))
                errors.Add("Geben Sie einen Dateinamen für die ICD.csv an.");
            else
            {
                if (!File.Exists(this.P21Files.Icd))
                    errors.Add("Die angegebene ICD.csv wurde nicht gefunden.");
            }

            if (string.IsNullOrWhiteSpace(this.P21Files.Ops))
                errors.Add("Geben Sie einen Dateinamen für die OPS.csv an.");
            else
            {
                if (!File.Exists(this.P21Files.Ops))
                    errors.Add("Die angegebene OPS.csv wurde nicht gefunden.");
            }

            if (string.IsNullOrWhiteSpace(this.P21Files.Entgelte))
                errors.Add("Geben Sie einen Dateinamen für die Entgelte.csv an.");
            else
            {
                if (!File.Exists(this.P21Files.Entgelte))
                    errors.Add("Die angegebene Entgelte.csv wurde nicht gefunden.");
            }

            // An empty Pflegepersonal path is an error only while PflegepersonalRequired is set,
            // but a path that is given must exist whether it is required or not.
            if (string.IsNullOrWhiteSpace(this.P21Files.Pflegepersonal))
            {
                if (this.PflegepersonalRequired)
                {
                    errors.Add(
                        "Es wurden Entlassdaten aus Dezember gefunden. Für Ganzjahresdaten geben Sie bitte einen Dateinamen für die Pflegepersonal.csv an.");
                }
            }
            else
            {
                if (!File.Exists(this.P21Files.Pflegepersonal))
                    errors.Add("Die angegebene Pflegepersonal.csv wurde nicht gefunden.");
            }

            if (!string.IsNullOrWhiteSpace(this.P21Files.Kosten) &&
                !File.Exists(this.P21Files.Kosten))
                errors.Add("Die angegebene Kosten.csv wurde nicht gefunden.");

            if (!string.IsNullOrWhiteSpace(this.P21Files.Ausbildung) &&
                !File.Exists(this.P21Files.Ausbildung))
                errors.Add("Die angegebene Ausbildung.csv wurde nicht gefunden.");

            if (!string.IsNullOrWhiteSpace(this.P21Files.Lei) &&
                !File.Exists(this.P21Files.Lei))
                errors.Add("Die angegebene LEI.csv wurde nicht gefunden.");

            if (!string.IsNullOrWhiteSpace(this.P21Files.Info) &&
                !File.Exists(this.P21Files.Info))
                errors.Add("Die angegebene Info.csv wurde nicht gefunden.");

            if (!string.IsNullOrWhiteSpace(this.P21Files.Krankenhaus) &&
                !File.Exists(this.P21Files.Krankenhaus))
                errors.Add("Die angegebene Krankenhaus.csv wurde nicht gefunden.");

            if (!string.IsNullOrWhiteSpace(this.P21Files.Abrechnung) &&
                !File.Exists(this.P21Files.Abrechnung))
                errors.Add("Die angegebene Abrechnung.csv wurde nicht gefunden.");

            if (!string.IsNullOrWhiteSpace(this.P21Files.Fusionen) &&
                !File.Exists(this.P21Files.Fusionen))
                errors.Add("Die angegebene Fusionen.csv wurde nicht gefunden.");

            if (!string.IsNullOrWhiteSpace(this.P21Files.Modellvorhaben) &&
                !File.Exists(this.P21Files.Modellvorhaben))
                errors.Add("Die angegebene Modellvorhaben.csv wurde nicht gefunden.");

            if (!string.IsNullOrWhiteSpace(this.P21Files.Kostenmodul) &&
                !File.Exists(this.P21Files.Kostenmodul))
                errors.Add("Die angegebene Kostenmodul.csv wurde nicht gefunden.");

            if (!string.IsNullOrWhiteSpace(this.P21Files.FallStatus) &&
                !File.Exists(this.P21Files.FallStatus))
                errors.Add("Die angegebene Fallstatus.csv wurde nicht gefunden.");

            if (string.IsNullOrWhiteSpace(this.P21Files.Standorte))
            {
                if (this.StandorteRequired)
                    errors.Add("Geben Sie einen Dateinamen für die Standorte.csv an.");
            }
            else
            {
                if (!File.Exists(this.P21Files.Standorte))
                    errors.Add("Die angegebene Standorte.csv wurde nicht gefunden.");
            }

            // Stationen lives on the view model rather than in P21Files, so it is checked here
            // from its own property.
            if (!string.IsNullOrWhiteSpace(this.Stationen) &&
                !File.Exists(this.Stationen))
                errors.Add("Die angegebene Stationen.csv wurde nicht gefunden.");
            if (!string.IsNullOrWhiteSpace(this.P21Files.StrukturFachabteilungen) &&
                !File.Exists(this.P21Files.StrukturFachabteilungen))
                errors.Add("Die angegebene KrankenhausstrukturFachabteilungen.csv wurde nicht gefunden.");
            if (!string.IsNullOrWhiteSpace(this.P21Files.SelteneErkrankungen) &&
                !File.Exists(this.P21Files.SelteneErkrankungen))
                errors.Add("Die angegebene SelteneErkrankungen.csv wurde nicht gefunden.");

            // Only the presence of a mapping name is checked; it need not exist, since it is
            // chosen with a save dialog.
            if (this.CreateMapping )
            {
                if (string.IsNullOrWhiteSpace(this.OutputProtokollFileName))
                    errors.Add("Geben Sie einen Dateinamen für die Mapping-Tabelle ein.");
            }

            // The output zip name is always required, whatever the encryption or mapping settings.
            if (string.IsNullOrWhiteSpace(this.OutputZipFileName))
                errors.Add("Geben Sie einen Dateinamen für die Ausgabe-Datei ein.");

            // Encrypt on with no selected key is rejected; with Encrypt off, no key is needed.
            if (this.Encrypt && this.SelectedPgpKey == null)
                errors.Add("Wählen Sie einen GPG-Schlüssel aus, oder deaktivieren Sie die Verschlüsselung.");

            return errors;
        }

        public virtual bool PflegepersonalRequired { get; set; }

        /// <summary>
        /// The label is rebuilt from the constant on each change, giving "* Datei Pflegepersonal:"
        /// or "Datei Pflegepersonal:", so toggling the flag never stacks prefixes.
        /// </summary>
        protected void OnPflegepersonalRequiredChanged(bool oldValue)
        {
            this.PflegepersonalLabel = (this.PflegepersonalRequired ? "* " : string.Empty) + LabelPflegepersonal;
        }

        /// <summary>
        /// Decides from the Fall file whether Pflegepersonal.csv must be supplied. NurPsy means no.
        /// Otherwise the file needs a discharge in 2019 or later and a discharge in December. Then
        /// any discharge in 2021 or later means yes; failing that, only a row whose Entgeltbereich
        /// is "DRG" (any case) does. Example: discharges Jan–Dec 2020 with only PSY rows pass the
        /// first two checks, fail the 2021 check and find no DRG row, so the result is false.
        /// </summary>
        private bool IsPflegepersonalRequired()
        {
            try
            {
                if (this.EntgeltbereichFilter == EntgeltbereichFilter.NurPsy)
                    return false;

                // Any exception while opening or reading the Fall file ends in the empty catch and
                // yields false, which leaves the field optional until a readable Fall file is
                // chosen. Each check below calls ReadLines again.
                var fall = new FallFile(null, this.P21Files.Fall, false);
                if (!DatenAbJahr(fall, 2019))
                    return false;

                // Ganzjahr looks at the month only, in any year: a file with discharges in
                // December 2018 and March 2019 passes both this check and the 2019 check.
                if (!Ganzjahr(fall))
                    return false;

                if (DatenAbJahr(fall, 2021))
                    return true;

                return fall.ReadLines().Any(x => string.Equals(x.Entgeltbereich, "DRG", StringComparison.OrdinalIgnoreCase));
            }
            catch (Exception)
            {
            }

            return false;
        }

        public virtual bool StandorteRequired { get; set; }

        /// <summary>
        /// Rebuilt from the constant like the Pflegepersonal label, so the prefix appears at most
        /// once.
        /// </summary>
        protected void OnStandorteRequiredChanged(bool oldValue)
        {
            this.StandorteLabel = (this.StandorteRequired ? "* " : string.Empty) + LabelStandorte;
        }

        /// <summary>
        /// True when any row's discharge date falls in December; a file with no rows gives false.
        /// </summary>
        private static bool Ganzjahr(FallFile fallFile)
        {
            return fallFile.ReadLines().Any(x => x.Entlassdate.Month == 12);
        }
        /// <summary>
        /// True when any discharge year is at least jahr; for example, jahr 2020 with discharges
        /// only in 2019 gives false, and a file with no rows gives false.
        /// </summary>
        private static bool DatenAbJahr(FallFile fallFile, int jahr)
        {
            return fallFile.ReadLines().Any(x => x.Entlassdate.Year >= jahr);
        }

        /// <summary>
        /// Standorte.csv is required when the Fall file has any discharge in 2020 or later, unless
        /// PseudomizeTaskList.IstHessen accepts its IK number. The Entgeltbereich filter plays no
        /// part, and any error while reading gives false.
        /// </summary>
        private bool IsStandorteRequired()
        {
            try
            {
                var fall = new FallFile(null, this.P21Files.Fall, false);

                if (PseudomizeTaskList.IstHessen(fall.Iknr))
                    return false;

                return DatenAbJahr(fall, 2020);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Assigning Fall is the change P21Files_PropertyChanged listens for, so choosing a file
        /// here recomputes both requirement flags by reading it.
        /// </summary>
        [Command(Name = "BrowseFallCommand")]
        public void BrowseFall()
        {
            var fileDialog = this.GetService<IOpenFileDialogService>();
            fileDialog.Filter = CsvFilter;
            fileDialog.Title = "Fall-Datei auswählen...";

            if (fileDialog.ShowDialog())
            {
                this.P21Files.Fall = fileDialog.GetFullFileName();
            }
        }

        /// <summary>
        /// As in the other Browse commands, a cancelled dialog leaves the current path unchanged.
        /// The picked path is not checked here, only later in ValidationErrors.
        /// </summary>
        [Command(Name = "BrowseFallStatusCommand")]
        public void BrowseFallStatus()
        {
            var fileDialog = this.GetService<IOpenFileDialogService>();
            fileDialog.Filter = CsvFilter;
            fileDialog.Title = "Fallstatus-Datei auswählen...";

            if (fileDialog.ShowDialog())
            {
                this.P21Files.FallStatus = fileDialog.GetFullFileName();
            }
        }

        [Command(Name = "BrowseFabCommand")]
        public void BrowseFab()
        {
            var fileDialog = this.GetService<IOpenFileDialogService>();
            fileDialog.Filter = CsvFilter;
            fileDialog.Title = "FAB-Datei auswählen...";

            if (fileDialog.ShowDialog())
            {
                this.P21Files.Fab = fileDialog.GetFullFileName();
            }
        }

        [Command(Name = "BrowseIcdCommand")]
        public void BrowseIcd()
        {
            var fileDialog = this.GetService<IOpenFileDialogService>();
            fileDialog.Filter = CsvFilter;
            fileDialog.Title = "ICD-Datei auswählen...";

            if (fileDialog.ShowDialog())
            {
                this.P21Files.Icd = fileDialog.GetFullFileName();
            }
        }

        [Command(Name = "BrowseOpsCommand")]
        public void BrowseOps()
        {
            var fileDialog = this.GetService<IOpenFileDialogService>();
            fileDialog.Filter = CsvFilter;
            fileDialog.Title = "OPS-Datei auswählen...";

            if (fileDialog.ShowDialog())
            {
                this.P21Files.Ops = fileDialog.GetFullFileName();
            }
        }

        [Command(Name = "BrowseEntgelteCommand")]
        public void BrowseEntgelte()
        {
            var fileDialog = this.GetService<IOpenFileDialogService>();
            fileDialog.Filter = CsvFilter;
            fileDialog.Title = "Entgelte-Datei auswählen...";

            if (fileDialog.ShowDialog())
            {
                this.P21Files.Entgelte = fileDialog.GetFullFileName();
            }
        }

        [Command(Name = "BrowseAusbildungCommand")]
        public void BrowseAusbildung()
        {
            var fileDialog = this.GetService<IOpenFileDialogService>();
            fileDialog.Filter = CsvFilter;
            fileDialog.Title = "Ausbildung-Datei auswählen...";

            if (fileDialog.ShowDialog())
            {
                this.P21Files.Ausbildung = fileDialog.GetFullFileName();
            }
        }

        [Command(Name = "BrowseLeiCommand")]
        public void BrowseLei()
        {
            var fileDialog = this.GetService<IOpenFileDialogService>();
            fileDialog.Filter = CsvFilter;
            fileDialog.Title = "LEI-Datei auswählen...";

            if (fileDialog.ShowDialog())
            {
                this.P21Files.Lei = fileDialog.GetFullFileName();
            }
        }

        [Command(Name = "BrowseInfoCommand")]
        public void BrowseInfo()
        {
            var fileDialog = this.GetService<IOpenFileDialogService>();
            fileDialog.Filter = CsvFilter;
            fileDialog.Title = "Info-Datei auswählen...";

            if (fileDialog.ShowDialog())
            {
                this.P21Files.Info = fileDialog.GetFullFileName();
            }
        }

        [Command(Name = "BrowseKrankenhausCommand")]
        public void BrowseKrankenhaus()
        {
            var fileDialog = this.GetService<IOpenFileDialogService>();
            fileDialog.Filter = CsvFilter;
            fileDialog.Title = "Krankenhaus-Datei auswählen...";

            if (fileDialog.ShowDialog())
            {
                this.P21Files.Krankenhaus = fileDialog.GetFullFileName();
            }
        }

        [Command(Name = "BrowseFusionenCommand")]
        public void BrowseFusionen()
        {
            var fileDialog = this.GetService<IOpenFileDialogService>();
            fileDialog.Filter = CsvFilter;
            fileDialog.Title = "Fusionen-Datei auswählen...";

            if (fileDialog.ShowDialog())
            {
                this.P21Files.Fusionen = fileDialog.GetFullFileName();
            }
        }

        [Command(Name = "BrowseAbrechnungCommand")]
        public void BrowseAbrechnung()
        {
            var fileDialog = this.GetService<IOpenFileDialogService>();
            fileDialog.Filter = CsvFilter;
            fileDialog.Title = "Abrechnung-Datei auswählen...";

            if (fileDialog.ShowDialog())
            {
                this.P21Files.Abrechnung = fileDialog.GetFullFileName();
            }
        }

        [Command(Name = "BrowseModellvorhabenCommand")]
        public void BrowseModellvorhaben()
        {
            var fileDialog = this.GetService<IOpenFileDialogService>();
            fileDialog.Filter = CsvFilter;
            fileDialog.Title = "Modellvorhaben-Datei auswählen...";

            if (fileDialog.ShowDialog())
            {
                this.P21Files.Modellvorhaben = fileDialog.GetFullFileName();
            }
        }

        /// <summary>
        /// Setting this path does not recompute PflegepersonalRequired; that flag depends only on
        /// the Fall file and the filter.
        /// </summary>
        [Command(Name = "BrowsePflegepersonalCommand")]
        public void BrowsePflegepersonal()
        {
            var fileDialog = this.GetService<IOpenFileDialogService>();
            fileDialog.Filter = CsvFilter;
            fileDialog.Title = "Pflegepersonal-Datei auswählen...";

            if (fileDialog.ShowDialog())
            {
                this.P21Files.Pflegepersonal = fileDialog.GetFullFileName();
            }
        }

        /// <summary>
        /// Writes to the view model's own Stationen property instead of P21Files.
        /// </summary>
        [Command(Name = "BrowseStationenCommand")]
        public void BrowseStationen()
        {
            var fileDialog = this.GetService<IOpenFileDialogService>();
            fileDialog.Filter = CsvFilter;
            fileDialog.Title = "Stationen-Datei auswählen...";

            if (fileDialog.ShowDialog())
            {
                this.Stationen = fileDialog.GetFullFileName();
            }
        }

        /// <summary>
        /// Setting Standorte does not change StandorteRequired, which depends only on the Fall
        /// file.
        /// </summary>
        [Command(Name = "BrowseStandorteCommand")]
        public void BrowseStandorte()
        {
            var fileDialog = this.GetService<IOpenFileDialogService>();
            fileDialog.Filter = CsvFilter;
            fileDialog.Title = "Standorte-Datei auswählen...";

            if (fileDialog.ShowDialog())
            {
                this.P21Files.Standorte = fileDialog.GetFullFileName();
            }
        }

        /// <summary>
        /// Fixed text; unlike the Pflegepersonal and Standorte labels, it never gets a required
        /// marker.
        /// </summary>
        public string KostenLabel => "Datei Kosten:";

        [Command(Name = "BrowseKostenCommand")]
        public void BrowseKosten()
        {
            var fileDialog = this.GetService<IOpenFileDialogService>();
            fileDialog.Filter = CsvFilter;
            fileDialog.Title = "Kosten-Datei auswählen...";

            if (fileDialog.ShowDialog())
            {
                this.P21Files.Kosten = fileDialog.GetFullFileName();
            }
        }

        [Command(Name = "BrowseKostenmodulCommand")]
        public void BrowseKostenmodul()
        {
            var fileDialog = this.GetService<IOpenFileDialogService>();
            fileDialog.Filter = CsvFilter;
            fileDialog.Title = "Kostenmodul-Datei auswählen...";

            if (fileDialog.ShowDialog())
            {
                this.P21Files.Kostenmodul = fileDialog.GetFullFileName();
            }
        }

        [Command(Name = "BrowseStrukturFachabteilungenCommand")]
        public void BrowseStrukturFachabteilungen()
        {
            var fileDialog = this.GetService<IOpenFileDialogService>();
            fileDialog.Filter = CsvFilter;
            fileDialog.Title = "StrukturFachabteilungen-Datei auswählen...";

            if (fileDialog.ShowDialog())
            {
                this.P21Files.StrukturFachabteilungen = fileDialog.GetFullFileName();
            }
        }

        [Command(Name = "BrowseSelteneErkrankungenCommand")]
        public void BrowseSelteneErkrankungen()
        {
            var fileDialog = this.GetService<IOpenFileDialogService>();
            fileDialog.Filter = CsvFilter;
            fileDialog.Title = "SelteneErkrankungen-Datei auswählen...";

            if (fileDialog.ShowDialog())
            {
                this.P21Files.SelteneErkrankungen = fileDialog.GetFullFileName();
            }
        }

        [Command(Name = "BrowseArztQualifikationStandortCommand")]
        public void BrowseArztQualifikationStandort()
        {
            var fileDialog = this.GetService<IOpenFileDialogService>();
            fileDialog.Filter = CsvFilter;
            fileDialog.Title = "Arztqualifikation Standort-Datei auswählen...";

            if (fileDialog.ShowDialog())
            {
                this.P21Files.ArztQualifikationStandort = fileDialog.GetFullFileName();
            }
        }

        [Command(Name = "BrowseArztpersonalCommand")]
        public void BrowseArztpersonal()
        {
            var fileDialog = this.GetService<IOpenFileDialogService>();
            fileDialog.Filter = CsvFilter;
            fileDialog.Title = "Arztpersonal-Datei auswählen...";

            if (fileDialog.ShowDialog())
            {
                this.P21Files.Arztpersonal = fileDialog.GetFullFileName();
            }
        }

        /// <summary>
        /// Uses a save dialog, so a zip name that does not exist yet can be chosen; validation only
        /// requires the name to be non-blank.
        /// </summary>
        [Command(Name = "BrowseOutputZipFileNameCommand")]
        public void BrowseOutputZipFileName()
        {
            var fileDialog = this.GetService<ISaveFileDialogService>();
            fileDialog.Filter = ZipFilter;
            fileDialog.Title = "Ausgabe-Datei auswählen...";

            if (fileDialog.ShowDialog())
            {
                this.OutputZipFileName = fileDialog.GetFullFileName();
            }
        }

        [Command(Name = "BrowseOutputProtokollFileNameCommand")]
        public void BrowseOutputProtokollFileName()
        {
            // With AllowMapping false the command does nothing, so the mapping path keeps its
            // BrowseDirectory default or earlier value.
            if (this.AllowMapping)
            {
                var fileDialog = this.GetService<ISaveFileDialogService>();
                fileDialog.Filter = CsvFilter;
                fileDialog.Title = "Mapping-Datei auswählen...";

                if (fileDialog.ShowDialog())
                {
                    this.OutputProtokollFileName = fileDialog.GetFullFileName();
                }
            }
        }

        /// <summary>
        /// Always allows the attempt to go forward; the real gate is OnGoForward, which cancels the
        /// step when validation fails.
        /// </summary>
        bool ISupportWizardNextCommand.CanGoForward => true;

        /// <summary>
        /// Looked up on each access. OnGoForward uses it without a null check, so the parent view
        /// model must be set before the wizard moves on.
        /// </summary>
        public WizardViewModel ParentModel { get { return this.GetParentViewModel<WizardViewModel>(); } }

        /// <summary>
        /// Bundles the chosen paths for the parent. CreateMapping is passed as true only when
        /// AllowMapping and CreateMapping are both set; the mapping file name is passed even when
        /// mapping is off.
        /// </summary>
        protected KomplettKostenFileNames GetFileNames()
        {
            return new KomplettKostenFileNames
            {
                P21Files = this.P21Files,
                Stationen = this.Stationen,
                KeepZip = this.KeepZip,
                CreateMapping = this.AllowMapping && this.CreateMapping,
                OutputProtokollFileName = this.OutputProtokollFileName,
                OutputZipFileName = this.OutputZipFileName
            };
        }

        /// <summary>
        /// Runs validation first. Errors are shown as one message, one per line with a "- " prefix,
        /// and e.Cancel keeps the wizard on this page. Only a clean validation hands data to the
        /// parent.
        /// </summary>
        void ISupportWizardNextCommand.OnGoForward(CancelEventArgs e)
        {
            var messageBox = this.GetService<IMessageBoxService>();

            var errors = ValidationErrors();
            if (errors.Any())
            {
                messageBox.ShowMessage(string.Join("\n", errors.Select(s => $"- {s}")),
                    "Ungültige Eingabe",
                    MessageButton.OK, MessageIcon.Error);
                
                e.Cancel = true;
            }
            else
            {
                this.ParentModel.FileNames = this.GetFileNames();
                // Encrypt and the key are passed as they are; validation has already ensured a key
                // whenever Encrypt is true.
                this.ParentModel.Encrypt = this.Encrypt;
                this.ParentModel.PgpKey = this.SelectedPgpKey;
                // All turns on DRG, PSY and PIA; NurDrg turns on only DRG; NurPsy turns on PSY and
                // PIA. Any other filter value leaves all three false.
                ParentModel.MitDrg = EntgeltbereichFilter == EntgeltbereichFilter.All || EntgeltbereichFilter == EntgeltbereichFilter.NurDrg;
                ParentModel.MitPsy = EntgeltbereichFilter == EntgeltbereichFilter.All || EntgeltbereichFilter == EntgeltbereichFilter.NurPsy;
                ParentModel.MitPia = EntgeltbereichFilter == EntgeltbereichFilter.All || EntgeltbereichFilter == EntgeltbereichFilter.NurPsy;
            }
        }
    }
}
