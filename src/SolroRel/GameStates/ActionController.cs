namespace SolroRel.GameStates
{
	/// <summary>
	/// What the active unit is doing, for code outside the activation phase; false outside it.
	/// </summary>
	public static class ActionController
	{
		public static bool ActiveUnitIsAiming
		{
			get { return ActivationController.Instance != null && ActivationController.Instance.Aiming; }
		}

		public static bool IsDraggingActiveUnit
		{
			get { return ActivationController.Instance != null && ActivationController.Instance.DraggingActiveUnit; }
		}
	}
}
