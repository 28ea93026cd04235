/*
 * Pseudonymizes a set of §21 CSV files and packs them into a zip archive, which can then be
 * PGP-encrypted, as one ordered list of tasks. The constructor queues an init task, the five core
 * file tasks, a task for each optional file that exists, the zip task and, on request, the encrypt
 * task. The init task loads `satz`, and the Fall task builds `mapping`. Every later file task
 * reads both of these and rejects its file if too many case numbers have no entry in `mapping`.
 * Each file task writes its output into memory and adds it to `_tempFiles`, which the zip task
 * then writes into one archive.
 */
using Zalvero.Common;
using Zalvero.Common.TaskFramework;
using Zalvero.Formate.Paragraph21;
using Zalvero.Formate.Paragraph21.Models;
using SBPGP;
using SBPGPKeys;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace Zalvero.CryptoTool
{
  /// <summary>
  /// Task list whose tasks are created and wired to their handlers in InitializeComponent; the
  /// constructor only decides which of them are added.
  /// </summary>
  public class PseudomizeTaskList : TaskList
  {
    /// <summary>
    /// Input paths, output paths and options (mapping file, keep zip) for the whole run.
    /// </summary>
    private readonly KomplettKostenFileNames dateien;
    /// <summary>
    /// Built from the password and passed to every file pseudomizer, so all files hash values with
    /// the same key.
    /// </summary>
    private readonly PseudomizerBase _pseudomizer;
    /// <summary>
    /// Kept separately so the zip task can tell whether a password was given.
    /// </summary>
    private readonly string _kennwort;
    /// <summary>
    /// Key file used by the encrypt task; only read when encryption was requested.
    /// </summary>
    private readonly PgpKey _key;
    /// <summary>
    /// Archive entries, gathered in task order: pseudonymized files from memory, then unchanged
    /// files by path.
    /// </summary>
    private readonly List<TempFile> _tempFiles = new List<TempFile>();
    /// <summary>
    /// These three flags go unchanged to every Paragraph21FilePseudomizer.
    /// </summary>
    private readonly bool mitDrg;
    private readonly bool mitPsy;
    private readonly bool mitPia;
    /// <summary>
    /// Set by the Fall task; every later file task reads mapping.Mapping, so the Fall task must
    /// have run before them.
    /// </summary>
    private PseudomizeResult mapping;
    /// <summary>
    /// Set by the init task and read by every other task.
    /// </summary>
    private IParagraph21Satz satz;

    private Task initTask;
    private Task pseudomizeFall;
    private Task pseudomizeFab;
    private Task pseudomizeIcd;
    private Task pseudomizeOps;
    private Task pseudomizeEntgelte;
    private Task pseudomizeKosten;
    private Task pseudomizeSelteneErkrankungen;
    private Task pseudomizeLei;
    private Task pseudomizeModellvorhaben;
    private Task pseudomizeFallStatus;
    private Task pseudomizeStationen;
    private Task createZipTask;
    private Task encryptTask;
    /// <summary>
    /// Container that owns all tasks created in InitializeComponent.
    /// </summary>
    private IContainer components;

    public PseudomizeTaskList()
    {
      // Creates the task objects; the other constructors chain here first, because AddTask would
      // otherwise get null tasks.
      InitializeComponent();
    }

    /// <summary>
    /// Copies the wizard choices into the full constructor.
    /// </summary>
    public PseudomizeTaskList(WizardViewModel model) : this(model.FileNames, model.Password, model.MitDrg, model.MitPsy, model.MitPia, model.Encrypt, model.PgpKey) { }

    public PseudomizeTaskList(KomplettKostenFileNames dateien, string kennwort, bool mitDrg, bool mitPsy, bool mitPia, bool encrypt, PgpKey key)
      : this()
    {
      this.dateien = dateien;
      // Hashing uses the same password that protects the zip.
      _pseudomizer = new Pseudomizer(kennwort);
      _kennwort = kennwort;
      this.mitDrg = mitDrg;
      this.mitPsy = mitPsy;
      this.mitPia = mitPia;
      _key = key;

      // The init task is added first because every later task reads satz.
      AddTask(initTask);

      // The five core files are always queued, whatever files are present.
      AddTask(pseudomizeFall);
      AddTask(pseudomizeFab);
      AddTask(pseudomizeIcd);
      AddTask(pseudomizeOps);
      AddTask(pseudomizeEntgelte);

      // Optional files get a task only when a path is given and the file exists on disk, so a
      // missing file is skipped rather than failing.
      if (!string.IsNullOrEmpty(dateien.P21Files.Kosten) && File.Exists(dateien.P21Files.Kosten))
      {
        AddTask(pseudomizeKosten);
      }
      if (!string.IsNullOrEmpty(dateien.P21Files.Lei) && File.Exists(dateien.P21Files.Lei))
      {
        AddTask(pseudomizeLei);
      }
      if (!string.IsNullOrEmpty(dateien.P21Files.Modellvorhaben) && File.Exists(dateien.P21Files.Modellvorhaben))
      {
        AddTask(pseudomizeModellvorhaben);
      }
      if (!string.IsNullOrEmpty(dateien.P21Files.FallStatus) && File.Exists(dateien.P21Files.FallStatus))
      {
        AddTask(pseudomizeFallStatus);
      }
      if (!string.IsNullOrEmpty(dateien.P21Files.SelteneErkrankungen) && File.Exists(dateien.P21Files.SelteneErkrankungen))
      {
        AddTask(pseudomizeSelteneErkrankungen);
      }
      if (!string.IsNullOrEmpty(dateien.Stationen) && File.Exists(dateien.Stationen))
      {
        AddTask(pseudomizeStationen);
      }

      // Zip comes after all file tasks, since it packs whatever they added to _tempFiles.
      AddTask(createZipTask);

      // With encrypt false the run ends with the zip file.
      if (encrypt)
      {
        AddTask(encryptTask);
      }
    }

    private void initTask_Executing(object sender, EventArgs e)
    {
      // Reads the input files into the model that all file tasks use.
      satz = dateien.ToP21();
    }

    /// <summary>
    /// Returns true when the third and fourth characters are "06"; null or strings under four
    /// characters give false.
    /// </summary>
    public static bool IstHessen(string iknr)
    {
      if (iknr == null) return false;
      if (iknr.Length < 4) return false;
      return iknr.Substring(2, 2) == "06";
    }

    /// <summary>
    /// Keeps the first three characters of a five-character value and appends "99", e.g. "12345"
    /// becomes "12399"; any other length or null gives an empty string.
    /// </summary>
    private static string PseudomizePLZ3(string plz5)
    {
      if (plz5 != null
        && plz5.Length == 5)
      {
        return plz5.Substring(0, 3) + "99";
      }
      else
      {
        return string.Empty;
      }
    }

    private void pseudomizeFall_Executing(object sender, EventArgs e)
    {
      // Output is buffered in memory and copied into a TempFile, so nothing pseudonymized is
      // written to disk before zipping.
      using (var ms = new MemoryStream())
      {
        // Case and patient numbers go in the null list, the insured ID in the hash list;
        // FieldPseudomizer.Create builds the handling for each column from these.
        var fieldsToReplaceWithNull = new[] { satz.Fall.IndexFallnummer, satz.Fall.IndexPatientenNummer };
        var fieldsToReplaceWithHashValue = new[] { satz.Fall.IndexVersichertenID };
        var fieldPseudomizers = FieldPseudomizer.Create(fieldsToReplaceWithNull, fieldsToReplaceWithHashValue, _pseudomizer).ToList();

        // Only when IstHessen holds are residence and birth fields also reduced or blanked.
        if (IstHessen(satz.Fall.Iknr))
        {
          // An index of -1 marks a column the file lacks; those columns get no pseudomizer.
          if (satz.Fall.IndexPLZ != -1)
          {
            fieldPseudomizers.Add(new FieldPseudomizer() { Index = satz.Fall.IndexPLZ, PseudomizeFunction = PseudomizePLZ3 });
          }
          if (satz.Fall.IndexWohnort != -1)
          {
            fieldPseudomizers.Add(new FieldPseudomizer() { Index = satz.Fall.IndexWohnort, PseudomizeFunction = s => string.Empty });
          }
          if (satz.Fall.IndexGeburtsjahr != -1)
          {
            fieldPseudomizers.Add(new FieldPseudomizer() { Index = satz.Fall.IndexGeburtsjahr, PseudomizeFunction = s => string.Empty });
          }
          if (satz.Fall.IndexGeburtsmonat != -1)
          {
            fieldPseudomizers.Add(new FieldPseudomizer() { Index = satz.Fall.IndexGeburtsmonat, PseudomizeFunction = s => string.Empty });
          }
        }

        // Unlike the later file tasks, this call gets no existing mapping; the mapping it returns
        // becomes the shared one.
        var pp = new Paragraph21FilePseudomizer(
          satz.FileNames.Fall,
          satz.Fall.NumberOfLines,
          fieldPseudomizers,
          satz.Fall.IndexEntgeltbereich,
          ms,
          mitDrg, mitPsy, mitPia,
          null, null
        );

        pp.ProgressChanged += pseudomizerFall_ProgressChanged;
        // Events are attached only for this call and removed afterwards, so the pseudomizer holds
        // no reference to this list.
        mapping = pp.Pseudomize();
        pp.ProgressChanged -= pseudomizerFall_ProgressChanged;

        _tempFiles.Add(new TempFile(ms.ToArray(), "Fall.csv"));
      }

      // When requested, the key-to-pseudonym pairs are written as a semicolon CSV with one header
      // line, replacing any existing file of that name.
      if (dateien.CreateMapping)
      {
        var header = new[] { $"KH-internes-Kennzeichen;Pseudonym" };
        var lines = mapping.Mapping.Select(item => item.Key + ";" + item.Value);
        var all = header.Concat(lines);
        File.WriteAllLines(dateien.OutputProtokollFileName, all.ToArray());
      }
    }

    private void pseudomizerFall_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      // Forwards the file pseudomizer's progress to the Fall task; each task below has its own
      // forwarder of this kind.
      pseudomizeFall.ReportProgress(e);
    }

    private void pseudomizeFab_Executing(object sender, EventArgs e)
    {
      using (var ms = new MemoryStream())
      {
        // Reuses the mapping from the Fall task, so the same case number gets the same pseudonym
        // in every file.
        var pp = new Paragraph21FilePseudomizer(satz.Fab, _pseudomizer, ms, mitDrg, mitPsy, mitPia, mapping.Mapping, null);

        pp.ProgressChanged += pseudomizerFab_ProgressChanged;
        var result = pp.Pseudomize();
        pp.ProgressChanged -= pseudomizerFab_ProgressChanged;

        // Unmatched case numbers over the threshold in MappingError stop the run with an
        // exception, before the file is added to the archive.
        if (MappingError(satz.Fab, result))
        {
          throw new Exception("Die Fallnummern in der FAB.csv scheinen nicht zur Fall.csv zu passen");
        }

        // The archive entry name is fixed, whatever the name of the input file.
        _tempFiles.Add(new TempFile(ms.ToArray(), "FAB.csv"));
      }
    }

    private void pseudomizerFab_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      pseudomizeFab.ReportProgress(e);
    }

    /// <summary>
    /// Same steps as the FAB task, applied to the ICD file.
    /// </summary>
    private void pseudomizeIcd_Executing(object sender, EventArgs e)
    {
      using (var ms = new MemoryStream())
      {
        var pp = new Paragraph21FilePseudomizer(satz.Icd, _pseudomizer, ms, mitDrg, mitPsy, mitPia, mapping.Mapping, null);

        pp.ProgressChanged += pseduomizerIcd_ProgressChanged;

        var result = pp.Pseudomize();

        pp.ProgressChanged -= pseduomizerIcd_ProgressChanged;

        if (MappingError(satz.Icd, result))
        {
          throw new Exception("Die Fallnummern in der ICD.csv scheinen nicht zur Fall.csv zu passen");
        }

        _tempFiles.Add(new TempFile(ms.ToArray(), "ICD.csv"));
      }
    }

    private void pseduomizerIcd_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      pseudomizeIcd.ReportProgress(e);
    }

    /// <summary>
    /// Same steps as the FAB task, applied to the OPS file.
    /// </summary>
    private void pseudomizeOps_Executing(object sender, EventArgs e)
    {
      using (var ms = new MemoryStream())
      {
        var pp = new Paragraph21FilePseudomizer(satz.Ops, _pseudomizer, ms, mitDrg, mitPsy, mitPia, mapping.Mapping, null);

        pp.ProgressChanged += pseudomizerOps_ProgressChanged;
        var result = pp.Pseudomize();
        pp.ProgressChanged -= pseudomizerOps_ProgressChanged;

        if (MappingError(satz.Ops, result))
        {
          throw new Exception("Die Fallnummern in der OPS.csv scheinen nicht zur Fall.csv zu passen");
        }

        _tempFiles.Add(new TempFile(ms.ToArray(), "OPS.csv"));
      }
    }

    private void pseudomizerOps_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      pseudomizeOps.ReportProgress(e);
    }

    /// <summary>
    /// Same steps as the FAB task; the entry is named "Entgelt.csv".
    /// </summary>
    private void pseudomizeEntgelte_Executing(object sender, EventArgs e)
    {
      using (var ms = new MemoryStream())
      {
        var pp = new Paragraph21FilePseudomizer(satz.Entgelt, _pseudomizer, ms, mitDrg, mitPsy, mitPia, mapping.Mapping, null);

        pp.ProgressChanged += pseudomizerEntgelte_ProgressChanged;
        var result = pp.Pseudomize();
        pp.ProgressChanged -= pseudomizerEntgelte_ProgressChanged;

        if (MappingError(satz.Entgelt, result))
        {
          throw new Exception("Die Fallnummern in der Entgelte.csv scheinen nicht zur Fall.csv zu passen");
        }

        _tempFiles.Add(new TempFile(ms.ToArray(), "Entgelt.csv"));
      }
    }

    private void pseudomizerEntgelte_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      pseudomizeEntgelte.ReportProgress(e);
    }

    /// <summary>
    /// Only added when the Kosten file exists; otherwise the same steps as the FAB task.
    /// </summary>
    private void pseudomizeKosten_Executing(object sender, EventArgs e)
    {
      using (var ms = new MemoryStream())
      {
        var pp = new Paragraph21FilePseudomizer(satz.Kosten, _pseudomizer, ms, mitDrg, mitPsy, mitPia, mapping.Mapping, null);

        pp.ProgressChanged += pseudomizerKosten_ProgressChanged;
        var result = pp.Pseudomize();
        pp.ProgressChanged -= pseudomizerKosten_ProgressChanged;

        if (MappingError(satz.Kosten, result))
        {
          throw new Exception("Die Fallnummern in der Kosten.csv scheinen nicht zur Fall.csv zu passen");
        }

        _tempFiles.Add(new TempFile(ms.ToArray(), "Kosten.csv"));
      }
    }

    private void pseudomizerKosten_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      pseudomizeKosten.ReportProgress(e);
    }

    /// <summary>
    /// Only added when the LEI file exists; otherwise the same steps as the FAB task.
    /// </summary>
    private void pseudomizeLei_Executing(object sender, EventArgs e)
    {
      using (var ms = new MemoryStream())
      {
        var pp = new Paragraph21FilePseudomizer(satz.Lei, _pseudomizer, ms, mitDrg, mitPsy, mitPia, mapping.Mapping, null);

        pp.ProgressChanged += pseudomizerLei_ProgressChanged;
        var result = pp.Pseudomize();
        pp.ProgressChanged -= pseudomizerLei_ProgressChanged;

        if (MappingError(satz.Lei, result))
        {
          throw new Exception("Die Fallnummern in der LEI.csv scheinen nicht zur Fall.csv zu passen");
        }

        _tempFiles.Add(new TempFile(ms.ToArray(), "LEI.csv"));
      }
    }

    private void pseudomizerLei_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      pseudomizeLei.ReportProgress(e);
    }

    private void pseudomizeModellvorhaben_Executing(object sender, EventArgs e)
    {
      using (var ms = new MemoryStream())
      {
        // Column indices are passed directly: the case number goes in the null list and the
        // insured ID in the hash list, and the shared mapping is reused.
        var pp = new Paragraph21FilePseudomizer(satz.Modellvorhaben.FileName, satz.Modellvorhaben.NumberOfLines, new[] { satz.Modellvorhaben.IndexFallnummer }, new[] { satz.Modellvorhaben.IndexVersichertenID }, satz.Modellvorhaben.IndexEntgeltbereich, _pseudomizer, ms, mitDrg, mitPsy, mitPia, mapping.Mapping, null);

        pp.ProgressChanged += pseudomizerModellvorhaben_ProgressChanged;
        var result = pp.Pseudomize();
        pp.ProgressChanged -= pseudomizerModellvorhaben_ProgressChanged;

        if (MappingError(satz.Modellvorhaben, result))
        {
          throw new Exception("Die Fallnummern in der Modellvorhaben.csv scheinen nicht zur Fall.csv zu passen");
        }

        _tempFiles.Add(new TempFile(ms.ToArray(), "Modellvorhaben.csv"));
      }
    }

    private void pseudomizerModellvorhaben_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      pseudomizeModellvorhaben.ReportProgress(e);
    }

    /// <summary>
    /// Only added when the FallStatus file exists; the entry is named "Fallstatus.csv".
    /// </summary>
    private void pseudomizeFallStatus_Executing(object sender, EventArgs e)
    {
      using (var ms = new MemoryStream())
      {
        var pp = new Paragraph21FilePseudomizer(satz.FallStatus, _pseudomizer, ms, mitDrg, mitPsy, mitPia, mapping.Mapping, null);

        pp.ProgressChanged += pseudomizerFallStatus_ProgressChanged;
        var result = pp.Pseudomize();
        pp.ProgressChanged -= pseudomizerFallStatus_ProgressChanged;

        if (MappingError(satz.FallStatus, result))
        {
          throw new Exception("Die Fallnummern in der FallStatus.csv scheinen nicht zur Fall.csv zu passen");
        }

        _tempFiles.Add(new TempFile(ms.ToArray(), "Fallstatus.csv"));
      }
    }

    private void pseudomizerFallStatus_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      pseudomizeFallStatus.ReportProgress(e);
    }

    /// <summary>
    /// Only added when the SelteneErkrankungen file exists; otherwise the same steps as the FAB
    /// task.
    /// </summary>
    private void pseudomizeSelteneErkrankungen_Executing(object sender, EventArgs e)
    {
      using (var ms = new MemoryStream())
      {
        var pp = new Paragraph21FilePseudomizer(satz.SelteneErkrankungen, _pseudomizer, ms, mitDrg, mitPsy, mitPia, mapping.Mapping, null);

        pp.ProgressChanged += pseudomizeSelteneErkrankungen_ProgressChanged;
        var result = pp.Pseudomize();
        pp.ProgressChanged -= pseudomizeSelteneErkrankungen_ProgressChanged;

        if (MappingError(satz.SelteneErkrankungen, result))
        {
          throw new Exception("Die Fallnummern in der SelteneErkrankungen.csv scheinen nicht zur Fall.csv zu passen");
        }

        _tempFiles.Add(new TempFile(ms.ToArray(), "SelteneErkrankungen.csv"));
      }
    }

    private void pseudomizeSelteneErkrankungen_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      pseudomizeSelteneErkrankungen.ReportProgress(e);
    }

    private void pseudomizeStationen_Executing(object sender, EventArgs e)
    {
      // The Stationen file has no model in satz, so its line count and column positions are
      // supplied here.
      var totalLines = IOHelper.CountFileLines(dateien.Stationen);
      // Column 3 is replaced as a null field, no column is hashed, and the case number is read
      // from column 2.
      var fieldsToReplaceWithNull = new[] { 3 };
      var fieldsToReplaceWithHashValue = new int[0];
      var fallnummernPos = 2;

      using (var ms = new MemoryStream())
      {
        var pp = new Paragraph21FilePseudomizer(
          dateien.Stationen,
          totalLines,
          fieldsToReplaceWithNull, fieldsToReplaceWithHashValue, fallnummernPos,
          _pseudomizer,
          ms,
          mitDrg, mitPsy, mitPia,
          mapping.Mapping,
          null
        );

        pp.ProgressChanged += pseudomizerStationen_ProgressChanged;
        var result = pp.Pseudomize();
        pp.ProgressChanged -= pseudomizerStationen_ProgressChanged;

        // Checked against the counted lines, since there is no IParagraph21File here to give a
        // line count.
        if (MappingError(totalLines, result))
        {
          throw new Exception("Die Fallnummern in der Stationen.csv scheinen nicht zur Fall.csv zu passen");
        }

        _tempFiles.Add(new TempFile(ms.ToArray(), "Stationen.csv"));
      }
    }

    private void pseudomizerStationen_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      pseudomizeStationen.ReportProgress(e);
    }

    private void createZipTask_Executing(object sender, EventArgs e)
    {
      #region unveränderte Dateien

      // Each file that satz reports as present is added by path, unchanged, under a fixed archive
      // name.
      if (satz.HatKrankenhaus)
      {
        _tempFiles.Add(new TempFile(satz.FileNames.Krankenhaus, "Krankenhaus.csv"));
      }
      if (satz.HatAusbildung)
      {
        _tempFiles.Add(new TempFile(satz.FileNames.Ausbildung, "Ausbildung.csv"));
      }
      if (satz.HatAusbildungskosten)
      {
        _tempFiles.Add(new TempFile(satz.FileNames.Ausbildungskosten, "Ausbildungskosten.csv"));
      }
      if (satz.HatAbrechnung)
      {
        _tempFiles.Add(new TempFile(satz.FileNames.Abrechnung, "Abrechnung.csv"));
      }
      if (satz.HatFusionen)
      {
        _tempFiles.Add(new TempFile(satz.FileNames.Fusionen, "Fusionen.csv"));
      }
      if (satz.HatInfo)
      {
        _tempFiles.Add(new TempFile(satz.FileNames.Info, "Info.csv"));
      }
      if (satz.HatKostenmodul)
      {
        _tempFiles.Add(new TempFile(satz.FileNames.Kostenmodul, "Kostenmodul.csv"));
      }
      if (satz.HatPflegepersonal)
      {
        _tempFiles.Add(new TempFile(satz.FileNames.Pflegepersonal, "Pflegepersonal.csv"));
      }
      if (satz.HatStandorte)
      {
        _tempFiles.Add(new TempFile(satz.FileNames.Standorte, "Standorte.csv"));
      }
      if (satz.HatStrukturFachabteilungen)
      {
        _tempFiles.Add(new TempFile(satz.FileNames.StrukturFachabteilungen, "Krankenhausstruktur_Fachabteilungen.csv"));
      }
      if (satz.HatArztpersonal)
      {
        _tempFiles.Add(new TempFile(satz.FileNames.Arztpersonal, "Arztpersonal.csv"));
      }
      if (satz.HatArztQualifikationStandort)
      {
        _tempFiles.Add(new TempFile(satz.FileNames.ArztQualifikationStandort, "Arztqualifikation_Standort.csv"));
      }

      #endregion

      // Packs every entry gathered so far, pseudonymized and unchanged, into the output zip.
      var zipper = new Filezipper(_tempFiles, dateien.OutputZipFileName);

      zipper.ProgressChanged += fileZipper_ProgressChanged;
      // Passes true only when the password is non-empty.
      zipper.CreateZipFile(!string.IsNullOrEmpty(_kennwort));
      zipper.ProgressChanged -= fileZipper_ProgressChanged;
    }

    private void fileZipper_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      createZipTask.ReportProgress(e);
    }

    private void encryptTask_Executing(object sender, EventArgs e)
    {
      try
      {
        using (var pgpKeyring = new TElPGPKeyring())
        {
          // Loads the keyring from the chosen key file; the loaded keys become the encryption
          // recipients.
          pgpKeyring.Load(_key.FileName, string.Empty, true);

          var keyRing = new TElPGPWriter();
          keyRing.EncryptingKeys = pgpKeyring;

          using (var writer = keyRing)
          {
            // Writes the encrypted copy next to the zip, with ".gpg" appended to its name.
            writer.EncryptFile(dateien.OutputZipFileName, dateien.OutputZipFileName + ".gpg");
          }
        }

        // The unencrypted zip is deleted unless the options ask to keep it.
        if (!dateien.KeepZip)
        {
          IOHelper.RemoveFile(dateien.OutputZipFileName);
        }
      }
      catch (Exception ex)
      {
        // Errors are logged and then rethrown, so the task list still sees the failure.
        App.ErrorLog.LogError(ex);

        throw;
      }
    }

    private static bool MappingError(IParagraph21File file, PseudomizeResult result)
    {
      // Uses the line count the file model reports.
      return MappingError(file.NumberOfLines, result);
    }

    private static bool MappingError(int totalLines, PseudomizeResult result)
    {
      // True when unmatched case numbers exceed 10 % of the lines: 12 of 100 gives 0.12 and fails,
      // while 10 of 100 gives exactly 0.1 and passes.
      return MathHelper.Quotient(result.NoMappingFound, totalLines) > 0.1;
    }

    /// <summary>
    /// Creates every task, sets its name, description, order flag and progress reporting, and
    /// attaches its Executing handler; it runs before the constructor adds any task.
    /// </summary>
    private void InitializeComponent()
    {
      components = new Container();
      pseudomizeFall = new Task(components);
      pseudomizeFab = new Task(components);
      pseudomizeIcd = new Task(components);
      pseudomizeOps = new Task(components);
      pseudomizeEntgelte = new Task(components);
      initTask = new Task(components);
      pseudomizeKosten = new Task(components);
      createZipTask = new Task(components);
      encryptTask = new Task(components);
      pseudomizeLei = new Task(components);
      pseudomizeModellvorhaben = new Task(components);
      pseudomizeFallStatus = new Task(components);
      pseudomizeStationen = new Task(components);
      pseudomizeSelteneErkrankungen = new Task(components);

      pseudomizeFall.Description = "Fallnummern und Patientennummern in Fall anonymisieren...";
      pseudomizeFall.Name = "Fall";
      pseudomizeFall.OrderFlag = 1;
      pseudomizeFall.ReportsProgress = true;
      pseudomizeFall.Executing += pseudomizeFall_Executing;

      pseudomizeFab.Description = "Fallnummern in FAB anonymisieren...";
      pseudomizeFab.Name = "FAB";
      pseudomizeFab.OrderFlag = 2;
      pseudomizeFab.ReportsProgress = true;
      pseudomizeFab.Executing += pseudomizeFab_Executing;

      pseudomizeIcd.Description = "Fallnummern in ICD anonymisieren...";
      pseudomizeIcd.Name = "ICD";
      pseudomizeIcd.OrderFlag = 3;
      pseudomizeIcd.ReportsProgress = true;
      pseudomizeIcd.Executing += pseudomizeIcd_Executing;

      pseudomizeOps.Description = "Fallnummern in OPS anonymisieren...";
      pseudomizeOps.Name = "OPS";
      pseudomizeOps.OrderFlag = 4;
      pseudomizeOps.ReportsProgress = true;
      pseudomizeOps.Executing += pseudomizeOps_Executing;

      pseudomizeEntgelte.Description = "Fallnummern in Entgelte anonymisieren...";
      pseudomizeEntgelte.Name = "Entgelte";
      pseudomizeEntgelte.OrderFlag = 5;
      pseudomizeEntgelte.ReportsProgress = true;
      pseudomizeEntgelte.Executing += pseudomizeEntgelte_Executing;

      initTask.Description = "";
      initTask.Name = "Initialisierung";
      initTask.OrderFlag = 0;
      initTask.ReportsProgress = true;
      initTask.Executing += initTask_Executing;

      pseudomizeKosten.Description = "Fallnummern in Kosten anonymisieren...";
      pseudomizeKosten.Name = "Kosten";
      pseudomizeKosten.OrderFlag = 6;
      pseudomizeKosten.ReportsProgress = true;
      pseudomizeKosten.Executing += pseudomizeKosten_Executing;

      createZipTask.Description = "Pseudonymisierte Dateien packen...";
      createZipTask.Name = "Zip erstellen";
      createZipTask.OrderFlag = 11;
      createZipTask.ReportsProgress = true;
      createZipTask.Executing += createZipTask_Executing;

      encryptTask.Description = "Zip-Datei wird verschlüsselt...";
      encryptTask.Name = "Verschlüsseln";
      encryptTask.OrderFlag = 12;
      encryptTask.ReportsProgress = true;
      encryptTask.Executing += encryptTask_Executing;

      pseudomizeLei.Description = "Fallnummern in LEI anonymisieren...";
      pseudomizeLei.Name = "LEI";
      pseudomizeLei.OrderFlag = 7;
      pseudomizeLei.ReportsProgress = true;
      pseudomizeLei.Executing += pseudomizeLei_Executing;

      pseudomizeModellvorhaben.Description = "Fallnummern in Modellvorhaben anonymisieren...";
      pseudomizeModellvorhaben.Name = "Modellvorhaben";
      pseudomizeModellvorhaben.OrderFlag = 8;
      pseudomizeModellvorhaben.ReportsProgress = true;
      pseudomizeModellvorhaben.Executing += pseudomizeModellvorhaben_Executing;

      pseudomizeFallStatus.Description = "Fallnummern in Fallstatus anonymisieren...";
      pseudomizeFallStatus.Name = "Fallstatus";
      pseudomizeFallStatus.OrderFlag = 9;
      pseudomizeFallStatus.ReportsProgress = true;
      pseudomizeFallStatus.Executing += pseudomizeFallStatus_Executing;

      pseudomizeSelteneErkrankungen.Description = "Fallnummern in Seltene Erkrankungen anonymisieren...";
      pseudomizeSelteneErkrankungen.Name = "Seltene Erkrankungen";
      pseudomizeSelteneErkrankungen.OrderFlag = 10;
      pseudomizeSelteneErkrankungen.ReportsProgress = true;
      pseudomizeSelteneErkrankungen.Executing += pseudomizeSelteneErkrankungen_Executing;

      pseudomizeStationen.Description = "Fallnummern in Stationen anonymisieren...";
      pseudomizeStationen.Name = "Stationen";
      pseudomizeStationen.OrderFlag = 11;
      pseudomizeStationen.ReportsProgress = true;
      pseudomizeStationen.Executing += pseudomizeStationen_Executing;

      HeaderText = "§21 Anonymisierung";
      WindowCaption = "§21 Anonymisierung";
    }
  }
}
