using System.Collections.Generic;

/// <summary>
/// Anything that shows sprites from ALDAREXMultilanguageSpriteLoader: it names the sprites it needs,
/// and the loader hands them over again after a language change.
/// </summary>
public interface IFBFMultilanguageSprite {

	List<ALDAREXMultilanguageSpriteLoader.MultilanguageSpriteType> GetSpriteIDs();

	void UpdateSharedSprites();
}
