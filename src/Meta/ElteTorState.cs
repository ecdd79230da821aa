namespace Meta {
	/// <summary>
	/// The various states of the Game
	/// </summary>
	public enum ElteTorState {
		/// <summary>
		/// Start is the only state.
		/// </summary>
		Start
	}
}
