/*
 * Plays a sprite frame sequence on this object's SpriteRenderer. It advances one frame each time
 * the elapsed time exceeds animspd, then loops back to loopin or destroys the object. When
 * ALDAREX_IsMultiLanguageAnimation is set, Start finds or creates the shared
 * ALDAREXMultilanguageSpriteLoader, and UpdateSharedSprites overwrites the first three frames with
 * the sprites the loader returns for this object. GetSpriteIDs lists the three title sprite types
 * this object asks for. OnDestroy passes this object to the loader's
 * RemoveMultilanguageSpriteReference.
 */
using UnityEngine;
using System.Collections.Generic;
public class cat_animation : MonoBehaviour, IFBFMultilanguageSprite
{
	// プレハブからのﾛｰﾄﾞ処理を追記
	private ALDAREXMultilanguageSpriteLoader	_multilanguagePrefab;	// 指定している言語を保持するプレハブ
	public bool ALDAREX_IsMultiLanguageAnimation = false;

	private SpriteRenderer	spr;
	public Sprite[] animat;
	public float animspd=0.1f;
	/// <summary>
	/// Time since the last frame change. It is reset to 0 on each advance, so any time beyond
	/// animspd is dropped.
	/// </summary>
	private float animgrd=0;
	private int animnow=0;
	private int animlength=1;
	/// <summary>
	/// Frame index resumed after the last frame. With four frames and loopin 1, the order is
	/// 0,1,2,3,1,2,3.
	/// </summary>
	public int loopin=0;
	public bool enddestroy; //アニメの最後を表示が終わったら消えます
	public bool randomstart; //ランダムに始まります

	void Start () {

		spr=gameObject.GetComponent<SpriteRenderer>();
		animlength=animat.Length;

		
		if(randomstart)
			animnow=Random.Range(0,animlength);

		// プレハブからのﾛｰﾄﾞ処理を追記
		if( ALDAREX_IsMultiLanguageAnimation )
		{
			if( ALDAREXMultilanguageSpriteLoader.instance == null )
			{
				// Reuse the loader instance if one already exists; otherwise load its prefab from
				// Resources and instantiate it.
				GameObject Obj = Instantiate( Resources.Load( ALDAREXMultilanguageSpriteLoader.ALDAREXMultilanguagePrefabPath, typeof(GameObject) ) ) as GameObject;
				_multilanguagePrefab = Obj.GetComponent<ALDAREXMultilanguageSpriteLoader>();
			}
			else
			{
				_multilanguagePrefab = ALDAREXMultilanguageSpriteLoader.instance;
			}

			ALDAREX_SetLanguageSprites();
		}
	}
	
	public void ALDAREX_SetLanguageSprites()
	{
		if( !ALDAREX_IsMultiLanguageAnimation ) return;
		
		UpdateSharedSprites();
	}

	public void run(){

		if(animat.Length==0)return;
		if(spr==null)return;

		animgrd+=Time.deltaTime;
		// Example: with animspd 0.1 at 60 fps, deltaTime is about 0.0167, so the frame changes
		// roughly every seventh update.
		if(animgrd>animspd){
			animgrd=0;
			animnow+=1;
			if(animnow>=animlength)
			{
				if(enddestroy){
					// Destroy takes effect at the end of the frame, so the loop reset and sprite
					// assignment below still run this frame.
					Destroy(gameObject);
				}
				animnow=loopin;
			}
			spr.sprite=animat[animnow];
		}
	}

	void Update () {
		run();
	}

	// プレハブからのﾛｰﾄﾞ処理を追記
	public List<ALDAREXMultilanguageSpriteLoader.MultilanguageSpriteType> GetSpriteIDs()
	{
		List<ALDAREXMultilanguageSpriteLoader.MultilanguageSpriteType> bufferItem = 
			new List<ALDAREXMultilanguageSpriteLoader.MultilanguageSpriteType>();

		bufferItem.Add (ALDAREXMultilanguageSpriteLoader.MultilanguageSpriteType.Title_GameNameAnim01);
		bufferItem.Add (ALDAREXMultilanguageSpriteLoader.MultilanguageSpriteType.Title_GameNameAnim02);
		bufferItem.Add (ALDAREXMultilanguageSpriteLoader.MultilanguageSpriteType.Title_GameNameAnim03);

		return bufferItem;
	}

	public void UpdateSharedSprites()
	{
		List<Sprite> bufferSprites = _multilanguagePrefab.GetSharedSprites(this);

		// Expects both animat and the returned list to hold at least three sprites.
		for (int k = 0; k < 3; k++) {
			animat[k] = bufferSprites [k];
		}
	}

	
	void OnDestroy()
	{
		if( ALDAREX_IsMultiLanguageAnimation )
			_multilanguagePrefab.RemoveMultilanguageSpriteReference(this);
	}
}
