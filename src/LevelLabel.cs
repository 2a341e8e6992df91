/*
 * Fills the sprite text with the localized word for level and a 1-based number, then removes
 * itself. Index 0 shows as 1.
 */
using UnityEngine;

public class LevelLabel : MonoBehaviour {

    public LevelLabel()
    {
    }
    protected void Start()
    {
        useGUILayout = false;

        SpriteText mText = GetComponent<SpriteText>();
        mText.SetColor(Color.white);
        GetComponent<SpriteText>().Text = string.Format("{0} {1}", Strings.Get("Level"), App.CurrentLevelIndex + 1);

        Destroy(this);
    }
	
}
