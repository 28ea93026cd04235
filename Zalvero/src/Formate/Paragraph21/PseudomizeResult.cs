/*
 * Streams a semicolon-delimited case file line by line to an output stream, pseudonymizing
 * configured columns, blanking removed ones and mapping IK values through an optional lookup.
 * Lines can be dropped by their Entgeltbereich column or, when an external case-number mapping is
 * given, because their case number is not in it. Each column's treatment is a FieldPseudomizer;
 * Create marks the first pseudomized column as the case number and any column 0 as the IK.
 * Pseudomize returns the original-to-pseudonym case numbers it saw and the number of lines dropped
 * for lacking a mapping.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using Zalvero.Common;
using Zalvero.Formate.Paragraph21.Models;

namespace Zalvero.Formate.Paragraph21
{
    public class Paragraph21FilePseudomizer
    {
        private readonly string _InputFileName;
        private readonly int _TotalLines;
        private readonly Dictionary<int, FieldPseudomizer> _pseudomizedFields;
        private readonly int _fieldIndexEntgeltbereich;
        private readonly Stream _OutputStream;
        private readonly bool _mitDrg;
        private readonly bool _mitPsy;
        private readonly bool _mitPia;
        private readonly Dictionary<string, string> _mapping;
        private readonly Dictionary<string, string> _ikMapping;

        /// <summary>
        /// With an IK mapping, column 0 is added to the pseudomized columns so Create flags it as
        /// IK; no columns are removed.
        /// </summary>
        public Paragraph21FilePseudomizer(IFalldatenParagraph21FileBase file, PseudomizerBase pseudomizer, Stream outputStream, bool mitDrg, bool mitPsy, bool mitPia, Dictionary<string, string> mapping, Dictionary<string, string> ikMapping = null)
            : this(file.FileName, file.NumberOfLines, ikMapping != null ? new[] { file.IndexFallnummer, 0 } : new[] { file.IndexFallnummer }, [], file.IndexEntgeltbereich, pseudomizer, outputStream, mitDrg, mitPsy, mitPia, mapping, ikMapping)
        {
        }

        public Paragraph21FilePseudomizer(string inputFileName, int totalLines, int[] pseudomizeFields, int[] removeFields, int fieldIndexEntgeltbereich, PseudomizerBase pseudomizer, Stream outputStream, bool mitDrg, bool mitPsy, bool mitPia, Dictionary<string, string> mapping, Dictionary<string, string> ikMapping)
            : this(inputFileName, totalLines, FieldPseudomizer.Create(pseudomizeFields, removeFields, pseudomizer), fieldIndexEntgeltbereich, outputStream, mitDrg, mitPsy, mitPia, mapping, ikMapping)
        {
        }

        public Paragraph21FilePseudomizer(string inputFileName, int totalLines, IEnumerable<FieldPseudomizer> fields, int fieldIndexEntgeltbereich, Stream outputStream, bool mitDrg, bool mitPsy, bool mitPia, Dictionary<string, string> mapping, Dictionary<string, string> ikMapping)
        {
            _InputFileName = inputFileName;
            _TotalLines = totalLines;
            // Entries with index -1 are dropped, so a column the file lacks is ignored; each
            // remaining index may occur only once, since ToDictionary throws on a duplicate key.
            _pseudomizedFields = fields.Where(x => x.Index != -1).ToDictionary(x => x.Index, x => x);
            _fieldIndexEntgeltbereich = fieldIndexEntgeltbereich;
            _OutputStream = outputStream;
            _mapping = mapping;
            _ikMapping = ikMapping;
            _mitDrg = mitDrg;
            _mitPsy = mitPsy;
            _mitPia = mitPia;
            // Set from the file name at construction but settable, so it can be changed before
            // Pseudomize is called.
            this.IgnoreHeadline = Paragraph21Helper.FileHasHeadline(inputFileName);
        }

        public bool IgnoreHeadline { get; set; }

        public PseudomizeResult Pseudomize()
        {
            // Collects the pairs returned in the result, separate from the _mapping field, which
            // only decides which case numbers are allowed.
            Dictionary<string, string> mapping = new();
            int noMappingFound = 0;
            int currentLine = 0;
            string delimiter = ";";
            using StreamReader reader = new StreamReader(_InputFileName, Encoding.Default);
            using StreamWriter writer = new StreamWriter(_OutputStream, Encoding.Default);
            while (!reader.EndOfStream)
            {
                string line = reader.ReadLine();
                currentLine++;
                // Progress is reported every 128 physical lines, so a 300-line file raises it at
                // 128 and 256 only, with no final event.
                if (currentLine % 128 == 0)
                {
                    OnProgressChanged(new CurrentTotalProgressChangedEventArgs(currentLine, _TotalLines));
                }
                // Blank lines are neither written nor processed but are still counted, so
                // currentLine stays the physical line number.
                if (string.IsNullOrWhiteSpace(line))
                {
                    continue;
                }
                if (IgnoreHeadline && currentLine == 1)
                {
                    writer.WriteLine(line);
                    continue;
                }

                // The split is not quote-aware, and quotes are stripped below and not restored
                // when the line is written back with ";".
                var fields = line.Split(';');
                var includeLine = IncludeLine(fields);
                for (int index = 0; index < fields.Length; index++)
                {
                    fields[index] = StringHelper.Unquote(fields[index], "\"");
                    if (!_pseudomizedFields.ContainsKey(index))
                    {
                        continue;
                    }
                    var pseudomizeField = _pseudomizedFields[index];
                    // An IK found in the IK mapping is replaced; one not found is written
                    // unchanged, and IK columns never go through the encoder.
                    if (pseudomizeField.IstIK)
                    {
                        if (_ikMapping != null && _ikMapping.ContainsKey(fields[index]))
                        {
                            fields[index] = _ikMapping[fields[index]];
                        }
                        continue;
                    }
                    string pseudomizedValue = pseudomizeField.PseudomizeFunction(fields[index]);
                    // For an included line, a case number missing from a given external mapping
                    // drops the line and is counted; otherwise the first pseudonym for each
                    // original is kept, so "4711" seen twice is recorded once.
                    if (pseudomizeField.IstFallnummer && includeLine)
                    {
                        if (_mapping != null && !_mapping.ContainsKey(fields[index]))
                        {
                            includeLine = false;
                            noMappingFound++;
                        }
                        else if (!mapping.ContainsKey(fields[index]))
                        {
                            mapping.Add(fields[index], pseudomizedValue);
                        }
                    }
                    // The value is replaced even on a dropped line, which has no effect because
                    // that line is not written.
                    fields[index] = pseudomizedValue;
                }
                if (includeLine)
                {
                    writer.WriteLine(string.Join(delimiter, fields));
                }
            }
            return new PseudomizeResult(mapping, noMappingFound);
        }

        private bool IncludeLine(string[] fields)
        {
            // A negative index turns filtering off entirely, so even lines whose fields are all
            // empty are kept.
            if (_fieldIndexEntgeltbereich < 0)
            {
                return true;
            }
            if (fields.All(s => string.IsNullOrWhiteSpace(s)))
            {
                return false;
            }
            // The line must have more fields than this index, otherwise the array access throws.
            string entgeltbereich = fields[_fieldIndexEntgeltbereich];
            // Comparisons ignore case, and any value other than DRG, PSY or PIA is always kept.
            if (!_mitDrg && "DRG".Equals(entgeltbereich, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            if (!_mitPsy && "PSY".Equals(entgeltbereich, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            if (!_mitPia && "PIA".Equals(entgeltbereich, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            return true;
        }

        public event ProgressChangedEventHandler ProgressChanged;

        protected virtual void OnProgressChanged(ProgressChangedEventArgs e)
        {
            // Handlers run synchronously on the thread calling Pseudomize.
            ProgressChanged?.Invoke(this, e);
        }

    }

    public class FieldPseudomizer
    {
        public int Index { get; set; }
        public Func<string, string> PseudomizeFunction { get; set; }
        public bool IstIK { get; set; }
        public bool IstFallnummer { get; set; }

        /// <summary>
        /// For pseudomizeFields [5, 0], index 5 becomes the encoded case number and index 0 the IK
        /// column mapped through the IK lookup instead of encoded.
        /// </summary>
        public static List<FieldPseudomizer> Create(int[] pseudomizeFields, int[] removeFields, PseudomizerBase pseudomizer)
        {
            List<FieldPseudomizer> result = [];
            for (int i = 0; i < pseudomizeFields.Length; i++)
            {
                result.Add(new FieldPseudomizer() { Index = pseudomizeFields[i], PseudomizeFunction = pseudomizer.Encode, IstFallnummer = i == 0, IstIK = pseudomizeFields[i] == 0 });
            }
            for (int i = 0; i < removeFields.Length; i++)
            {
                // Removed columns are blanked rather than deleted, so each output line keeps its
                // original column count.
                result.Add(new FieldPseudomizer() { Index = removeFields[i], PseudomizeFunction = s => string.Empty, IstFallnummer = false, IstIK = false });
            }

            return result;
        }
    }

    public class PseudomizeResult
    {
        /// <summary>
        /// Mapping holds original case numbers to pseudonyms; NoMappingFound counts lines dropped
        /// because their case number was absent from the external mapping.
        /// </summary>
        public PseudomizeResult(Dictionary<string, string> mapping, int noMappingFound)
        {
            this.Mapping = mapping;
            this.NoMappingFound = noMappingFound;
        }

        public Dictionary<string, string> Mapping { get; }

        public int NoMappingFound { get; }
    }
}
