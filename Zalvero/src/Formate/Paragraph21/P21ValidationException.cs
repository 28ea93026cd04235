/*
 * Carries the errors and warnings of a validation run as one exception; both sequences are copied
 * into lists at construction, so later changes to the caller's sources do not show, and
 * ErrorsAndWarnings lists errors before warnings.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalvero.Formate.Paragraph21
{
    [Serializable]
    public class P21ValidationException : Exception
    {
        /// <summary>
        /// Initialisiert eine Instanz der P21-File-Exception-Klasse.
        /// </summary>
        public P21ValidationException(IEnumerable<P21ValidationError> errors, IEnumerable<P21ValidationError> warnings)
        {
            // ToList throws on a null argument, so callers pass empty sequences rather than null.
            _errors = errors.ToList();
            _warnings = warnings.ToList();
        }

        private readonly List<P21ValidationError> _errors;
        private readonly List<P21ValidationError> _warnings;

        public IEnumerable<P21ValidationError> ValidationErrors => _errors;

        public IEnumerable<P21ValidationError> ValidationWarnings => _warnings;

        public bool Any()
        {
            return _errors.Count > 0 || _warnings.Count > 0;
        }

        public bool HasErrors => _errors.Count > 0;

        public IEnumerable<P21ValidationError> ErrorsAndWarnings  => _errors.Concat(_warnings);
    }
}
