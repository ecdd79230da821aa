namespace SolroRel.UI.Menus
{
	/// <summary>
	/// The menus the GameSceneMenuController can show, one prefab each.
	/// </summary>
	public enum GameSceneMenuID
	{
		ActionConfirmation,
		ConfirmationPopup,
		ConsumableItems,
		UnitActionWheel
	}
}
