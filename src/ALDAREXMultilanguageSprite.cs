/*
 * Shows one language-specific sprite, chosen by _spriteID, on this object's SpriteRenderer. On
 * Awake it finds the shared sprite loader, creating it from its Resources prefab if none exists
 * yet, and takes its sprite from it. The loader remembers this object, so it can push new sprites
 * after a language reload. OnDestroy takes the object off the loader's list.
 */
using UnityEngine;
using System.Collections.Generic;

public class ALDAREXMultilanguageSprite : MonoBehaviour, IFBFMultilanguageSprite {

    ALDAREXMultilanguageSpriteLoader _multilanguagePrefab;
    public ALDAREXMultilanguageSpriteLoader.MultilanguageSpriteType _spriteID;

    void Awake()
    {
        if(ALDAREXMultilanguageSpriteLoader.instance == null)
        {
            GameObject obj = Instantiate(Resources.Load(ALDAREXMultilanguageSpriteLoader.ALDAREXMultilanguagePrefabPath, typeof(GameObject))) as GameObject;
            _multilanguagePrefab = obj.GetComponent<ALDAREXMultilanguageSpriteLoader>();
        }
        else
        {
            _multilanguagePrefab = ALDAREXMultilanguageSpriteLoader.instance;
        }

        UpdateSharedSprites();
    }

    void OnDestroy()
    {
        _multilanguagePrefab.RemoveMultilanguageSpriteReference(this);
    }

	// Update is called once per frame
	void Update () {
	
	}

    public List<ALDAREXMultilanguageSpriteLoader.MultilanguageSpriteType> GetSpriteIDs()
    {
        List<ALDAREXMultilanguageSpriteLoader.MultilanguageSpriteType> temp = new List<ALDAREXMultilanguageSpriteLoader.MultilanguageSpriteType>();
        temp.Add(_spriteID);
        return temp;
    }

    public void UpdateSharedSprites()
    {
        // Asking for sprites also registers this object with the loader; an empty list leaves the
        // current sprite unchanged.
        List<Sprite> sprites = _multilanguagePrefab.GetSharedSprites(this);

        if (sprites.Count > 0)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = sprites[0];
        }
    }
}
