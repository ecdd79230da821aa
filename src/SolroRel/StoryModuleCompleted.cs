/*
 * Parameterless void callback type for a completed story module.
 */
namespace SolroRel
{
	public delegate void StoryModuleCompleted();
}
