using UnityEngine;


namespace MelriRia {
public class AnimatedSymbolFactory {
	
	/// <summary>
	/// Animated symbol type.
	/// DO NOT change the indexes as they are used in machine interactor script delegates
	/// for script hitman. If one would need to ad to this enum then one
	/// should only append to the end of this enum.
	/// </summary>
	public enum AnimatedSymbolType {
		NONE = 0,
		HUGE = 1,				//animation will be saved in the homemade symbol animation object
		SPRITE_ANIMATION = 2,	//symbol will have its own animation - onAwardAnimatedSymbol delegate, Item id
		GENERIC = 3,			//onAwardAnimatedSymbol, Symbol id
		STICKY = 4,				//onAwardAnimatedSymbol, Symbol id
		PARTICLE = 5,			//onAwardAnimatedSymbol, Symbol id
		DOUBLE_DRAGON_RESPIN = 6,
		DOUBLE_DRAGON_STICKY = 7,
		FORTUNE_FRENZY = 8,
		BLANK = 9
	}

	public static AnimatedSymbolType getAnimationTypeForSymbol(SymbolDimensions symbolDimension, MachineSettings machineSettings) {

		// A symbol counts as huge only when it is larger than 1 in both dimensions. For example
		// 2x2 is HUGE, while 1x3 falls through to the sprite checks.
		if ((1 < symbolDimension.width) && (1 < symbolDimension.height)) {
			return AnimatedSymbolType.HUGE;
		}

		bool hasAnimationSprite = false;

		// The lookup key is either the item identifier or the symbol identifier, depending on the
		// sprite definitions setting.
		if (machineSettings.SYMBOL_SPRITES_DEFINITIONS.shouldCheckSpriteAnimationByItemIdentifier) {
			hasAnimationSprite = machineSettings.SYMBOL_SPRITES_DEFINITIONS.SymbolHasSpriteAnimation(
				symbolDimension.itemIdentifier,
				AnimatedSymbolType.SPRITE_ANIMATION );
		} else {
			hasAnimationSprite = machineSettings.SYMBOL_SPRITES_DEFINITIONS.SymbolHasSpriteAnimation(
				symbolDimension.symbolIdentifier,
				AnimatedSymbolType.SPRITE_ANIMATION );
		}

		if (hasAnimationSprite) {
			return AnimatedSymbolType.SPRITE_ANIMATION;
		}

		var hasSymbolAnimationConfiguration = machineSettings.SYMBOL_SPRITES_DEFINITIONS.SymbolHasSpriteAnimation(
			symbolDimension.symbolIdentifier,
			AnimatedSymbolType.GENERIC);

		// GENERIC needs both the machine-wide line-animation switch and a per-symbol
		// configuration.
		if (machineSettings.data.specialEffects.symbolLineAnimationsConfig.useSymbolLineAnimations
		    && hasSymbolAnimationConfiguration) {
			return AnimatedSymbolType.GENERIC;
		}

		return AnimatedSymbolType.NONE;
	}

	public static IAnimatedSymbol addAnimatedSymbolToObject (GameObject symbolObject, SymbolDimensions symbolDimension, MachineSettings machineSettings) {
		var animationType = getAnimationTypeForSymbol(symbolDimension, machineSettings);

		// Only HUGE, SPRITE_ANIMATION and GENERIC get a component. Other types return null, even
		// though hasSymbolAnimation reports them as animated.
		switch(animationType) {
			case AnimatedSymbolType.HUGE	:	return symbolObject.AddComponent<AnimatedHugeSymbol>();
			case AnimatedSymbolType.SPRITE_ANIMATION	:	return symbolObject.AddComponent<AnimatedSymbolWithSpriteAnimation>();
			case AnimatedSymbolType.GENERIC	:
                var genericSymbolAnimation = symbolObject.AddComponent<GenericSymbolAnimation>();
				genericSymbolAnimation.Init (machineSettings);
                return genericSymbolAnimation;
			default : return null;
		}
	}

	public static bool hasSymbolAnimation(SymbolDimensions symbolDimension, MachineSettings machineSettings ) {
		var animationType = getAnimationTypeForSymbol(symbolDimension, machineSettings);
		return (animationType != (AnimatedSymbolType.NONE));
	}

}
}
