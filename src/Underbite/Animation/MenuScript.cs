using SolroRel.UI;
using SolroRel.UI.Menus;

namespace Underbite.Animation
{
	/// <summary>
	/// A menu the GameSceneMenuController shows by its MenuID and closes with CloseAndDestroy.
	/// </summary>
	public abstract class MenuScript : BaseMenuScript
	{
		protected GameSceneMenuController menuController;

		public abstract GameSceneMenuID MenuID { get; }

		public abstract void Show();
		public abstract void Hide();
		public abstract void SetToNonInteractable();
		public abstract void CloseAndDestroy();
	}
}
