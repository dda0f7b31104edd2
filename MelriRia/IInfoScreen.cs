/*
 * Info screen given a tk2d sprite collection for symbols and a pay table for values.
 */
namespace MelriRia
{
	public interface IInfoScreen
	{
		void setSymbolSprites(tk2dSpriteCollectionData collection);
		void setPayValues(IPayTable paytable);
	}
}
