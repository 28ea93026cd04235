namespace Zalvero.Grouper
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Common.Kataloge;
    using Formate;

    /// <summary>
    /// Abstrakte Basisklasse für Mindestmengen-Regeln
    /// </summary>
    public abstract class MindestmengenManager
    {
        /// <summary>
        /// Removes dashes and dots, lower-cases, then trims, so "5-010.0" becomes "50100"; null
        /// becomes empty. Inner blanks are kept.
        /// </summary>
        protected string CleanOps(string ops) => (ops ?? string.Empty).Replace("-", string.Empty).Replace(".", string.Empty).ToLower().Trim();

        /// <summary>
        ///     Liste, die signalisiert, dass keine Mindestmengen unterstützt werden 
        /// </summary>
        public static ReadOnlyCollection<MindestmengenManager> NotSupported => new List<MindestmengenManager> {new MindestmengenNotSupported()}.AsReadOnly();

        public abstract string Name { get; }

        /// <summary>
        /// Bestimmt die zur Prozdeur gehörende Mindestmengengruppe.
        /// </summary>
        /// <param name="prozedurCode">Ein Prozedur-Code.</param>
        /// <returns>Die zugehörige Mindestmengengruppe oder <see cref="MindestmengenGruppe.None"/></returns>
        public abstract MindestmengenGruppe Mindestmengengruppe(ProzedurCode prozedurCode);
    }

    /// <summary>
    ///     Wird von Spezifikationen gebraucht, die keine Mindestmengen-Gruppen unterstützen
    /// </summary>
    public sealed class MindestmengenNotSupported : MindestmengenManager
    {
        /// <summary>
        /// The internal constructor means that outside this assembly this type is only available
        /// through NotSupported.
        /// </summary>
        internal MindestmengenNotSupported()
        {
        }

        public override string Name => "(nicht verfügbar)";

        /// <summary>
        /// Every procedure maps to None, so no minimum-volume group is ever reported.
        /// </summary>
        public override MindestmengenGruppe Mindestmengengruppe(ProzedurCode prozedurCode) => MindestmengenGruppe.None;
    }
}
