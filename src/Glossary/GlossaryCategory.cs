/*
 * Glossary categories whose values are spaced by ten: 0, 10, 20.
 */
namespace Glossary
{
	public enum GlossaryCategory
	{
		Glossary = 0,
		Tips = 10,
		Lore = 20
	}
}
