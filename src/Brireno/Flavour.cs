/*
 * Sets the build's flavour configuration to Production for all readers.
 */
namespace Brireno;

static class Flavour
{
	public static readonly FlavourConfig Current = FlavourConfig.Production;
}
