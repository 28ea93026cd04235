namespace Zalvero.Kostenprojekt {

	/// <summary>
	/// Where a cost value comes from; Unbekannt is the default of a new module.
	/// </summary>
	public enum Kostenherkunft {
		Unbekannt = 0,
		HausindividuellerVerteilungsschlüssel,
		ServiceWeight,
		KeinWertDaBelegabteilung
	}
}
