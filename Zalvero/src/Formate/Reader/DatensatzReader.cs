using System;
using Zalvero.Common;
using Zalvero.Grouper.Core;

namespace Zalvero.Formate.Reader {
	/// <summary>
	/// Basisklasse für das Datensatz Reader Plugin.
	/// </summary>
	public abstract class DatensatzReader : IDatensatzReader, IDisposable {
		#region Fields

		private IGroupableFall _currentDatensatz;
		private int _position;
		private bool disposed;

		#endregion Fields

		#region Properties

		/// <summary>
		/// Ermittlung, wie viele Datensätze der DatensatzReader beinhaltet. <para />
		/// Die Anzahl wird intern festgelegt, da es nötig ist, das File zu parsen, um die Datensätze zu erhalten.
		/// </summary>
		public abstract int Count { get; }

		#endregion Properties

		#region Methods

		/// <summary>
		/// Schließt den DatensatzReader, ohne das komplette File zu parsen.
		/// </summary>
		public abstract void Close();

		/// <summary>
		/// Überschreiben ermöglicht das Überschreiben der Funktionalität des
		/// XmlReader.ReadNext() um Eigenschaften auszuführen, die für den jeweiligen Datensatz
		/// des Formates erforderlich sind.
		/// </summary>
		protected abstract bool ReadNextCore();

		/// <summary>
		/// Überschreiben ermöglicht das Überschreiben der Funktionalität des
		/// XmlReader.Reset() um Eigenschaften zurückzusetzen, die für den jeweiligen Datensatz
		/// des Formates erforderlich sind.
		/// </summary>
		protected abstract void ResetCore();

		/// <summary>
		/// Ctor von DatensatzReader
		/// </summary>
		protected DatensatzReader() {
			// -1 means before the first record, so the first successful ReadNext yields position
			// 0.
			_position = -1;
		}

		/// <summary>
		/// Aktueller Datensatz
		/// </summary>
		protected IGroupableFall currentDatensatz {
			get {
				// After disposal every access throws ObjectDisposedException, including Current
				// and Position.
				if (disposed) {
					throw new ObjectDisposedException("DatensatzReader");
				}
				return this._currentDatensatz;
			}
			set {
				if (disposed) {
					throw new ObjectDisposedException("DatensatzReader");
				}
				this._currentDatensatz = value;
			}
		}

		/// <summary>
		/// Interne Position des Datensatzreaders
		/// </summary>
		public Int32 Position {
			get {
				if (disposed) {
					throw new ObjectDisposedException("DatensatzReader");
				}
				return this._position;
			}
		}

		/// <summary>
		/// Interne Position des Datensatzreaders, in Prozent
		/// </summary>
		public Int32 PositionPercent { get { return MathHelper.Percent(Position, this.Count); } }

		/// <summary>
		/// Aktueller Datensatz in das von Zalvero Fallmanagement verwendete Format geparsed.
		/// </summary>
		public IGroupableFall Current {
			get {
				if (disposed) {
					throw new ObjectDisposedException("DatensatzReader");
				}
				return this.currentDatensatz;
			}
		}

		/// <summary>
		/// Liest den nächsten Datensatz parst diesen in das von Zalvero Fallmanagement verwendete Format.
		/// </summary>
		public Boolean ReadNext() {
			if (disposed) {
				throw new ObjectDisposedException("DatensatzReader");
			}
			Boolean success = this.ReadNextCore();
			if (success) {
				// The position advances only on a successful read, so a failed read leaves it on
				// the last record; checked throws OverflowException instead of wrapping to a
				// negative value.
				this._position = checked(this._position + 1);
			}
			return success;
		}

		/// <summary>
		/// Setzt den DatensatzReader zurück
		/// </summary>
		public void Reset() {
			if (disposed) {
				throw new ObjectDisposedException("DatensatzReader");
			}
			this.ResetCore();
			// ResetCore runs first, so if it throws, the old position is kept.
			this._position = -1;
		}

		#endregion Methods

		#region IDisposable Members

		/// <summary>
		/// Freigabe der genutzten Ressourcen
		/// </summary>
		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Freigabe der genutzten Ressourcen
		/// </summary>
		/// <param name="disposing">disposing</param>
		protected virtual void Dispose(Boolean disposing) {
			// A second Dispose call does nothing and does not release the record again.
			if (this.disposed) {
				return;
			}
			if (disposing && this.currentDatensatz != null) {
				((IDisposable)this.currentDatensatz).Dispose();
			}
			// Set only after the current record is released, because the currentDatensatz getter
			// used above already throws once disposed is true.
			this.disposed = true;
		}

		#endregion IDisposable Members
	}
}
