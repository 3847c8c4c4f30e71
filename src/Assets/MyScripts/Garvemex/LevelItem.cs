/*
 * Drives one button on the level-select screen. Start takes the level number from the GameObject's
 * name, draws it with digit sprites, and reads the saved star grade to choose the star images and
 * whether the level is locked. SetGrade always calls SetUnlock first and may then call SetLock, so
 * the lock state is worked out again from PlayerPrefs and not kept from earlier.
 * LevelSelectCtrl.OnLevel reads lockFlag and level when the button is pressed.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelItem : MonoBehaviour {

	public Button button;

	public bool lockFlag = false;

	public int level = -1;

	public int grade = -1;

	public string levelNumFormatHead;

	public List<Sprite> numberSpritArray;
	public Image[] levelNumImage;

	public Image lockLevel;

	public Sprite lightStartSprite;
	public Sprite darkStarSprite;

	public RectTransform starsParent;
	public Image star1;
	public Image star2;
	public Image star3;

	Vector3 starOffset;

	void Start () {
		// The name with levelNumFormatHead removed is a zero-based index: a name made of the head
		// followed by 4 gives level 5. int.Parse throws if what is left is not a number.
		level =  int.Parse(gameObject.name.Replace(levelNumFormatHead,string.Empty))+1;
		SetLevelNumber(level, numberSpritArray);
		SetGrade(level);


		// In the debug build every level is unlocked, which overrides any lock that SetGrade has
		// just set.
		if(LevelTimeManager.GetInstance().debugVersion)
		{
			SetUnlock();
		}

		starOffset = star3.rectTransform.localPosition - star1.rectTransform.localPosition;
		starOffset /= 2;
	}

	/// <summary>
	/// Writes levelnum in base spriteArray.Count, one digit per image, starting at the rightmost
	/// image; digits beyond the number of images are dropped. For example, with 10 digit sprites, 3
	/// images and level 7, the images get 0, 0, 7.
	/// </summary>
	public void SetLevelNumber(int levelnum, List<Sprite> spriteArray)
	{

		int remainder = levelnum;
		for(int i = levelNumImage.Length - 1;i >= 0; i--)
		{
			levelNumImage[i].sprite = spriteArray[remainder % spriteArray.Count ];
			remainder /= spriteArray.Count;
			levelNumImage[i].rectTransform.localScale = Vector3.one;
			levelNumImage[i].SetNativeSize();
		}

		// Hides leading zero digits by turning off each image's parent, stopping at the first
		// nonzero digit. This treats spriteArray[0] as the zero sprite.
		for(int i = 0; i < levelNumImage.Length; i++)
		{
			if(levelNumImage[i].sprite == spriteArray[0])
			{
				levelNumImage[i].rectTransform.parent.gameObject.SetActive(false);
			}
			else
			{
				break;
			}
		}
	}


	/// <summary>
	/// Scales the number to zero, disables the stars and shows the lock image; lockFlag makes
	/// LevelSelectCtrl.OnLevel ignore presses.
	/// </summary>
	public void SetLock()
	{
		for(int i = 0; i < levelNumImage.Length; i++)
		{
			levelNumImage[i].rectTransform.localScale = Vector3.zero;
		}
		
		star1.enabled = false;
		star2.enabled = false;
		star3.enabled = false;
		lockLevel.rectTransform.localScale = Vector3.one;
		lockFlag = true;

	}

	public void SetUnlock()
	{
		lockFlag = false;
		for(int i = 0; i < levelNumImage.Length; i++)
		{
			levelNumImage[i].rectTransform.localScale = Vector3.one;
		}
		
		star1.enabled = true;
		star2.enabled = true;
		star3.enabled = true;
		lockLevel.rectTransform.localScale = Vector3.zero;
	}


	public void SetGrade(int targetLevel)
	{
        // A missing save key reads as 0 in debug builds, which the switch treats as unlocked with
        // no stars. Otherwise it reads as -1, meaning not yet played.
        if(LevelTimeManager.GetInstance().debugVersion)
        {
            grade = PlayerPrefs.GetInt("Level" + level.ToString(), 0);
        }
        else
        {
            grade = PlayerPrefs.GetInt("Level" + level.ToString(), -1);
        }

		SetUnlock();

		switch (grade) {
		case -1:
			star1.sprite = darkStarSprite;
			star2.sprite = darkStarSprite;
			star3.sprite = darkStarSprite;

			// An unplayed level stays unlocked only if it is level 1 or the previous level's saved
			// grade is above 0. For example, level 4 stays unlocked with Level3 = 2, and is locked
			// when Level3 is 0 or missing.
			int lastLevelScore = PlayerPrefs.GetInt("Level" + (targetLevel - 1).ToString(), -1);
			if(targetLevel == 1 || lastLevelScore > 0)
			{
			}
			else
			{
				SetLock();
			}

			
			break;
		case 0:		//已解锁
			star1.sprite = darkStarSprite;
			star2.sprite = darkStarSprite;
			star3.sprite = darkStarSprite;
			break;
		case 1:		//已解锁
			star1.sprite = lightStartSprite;
			star2.sprite = darkStarSprite;
			star3.sprite = darkStarSprite;
			break;
		case 2:		//已解锁
			star1.sprite = lightStartSprite;
			star2.sprite = lightStartSprite;
			star3.sprite = darkStarSprite;
			break;
		case 3:		//已解锁
			star1.sprite = lightStartSprite;
			star2.sprite = lightStartSprite;
			star3.sprite = lightStartSprite;
			break;
		default:
			break;
		}

		// A grade outside -1..3 leaves the sprites as they were; any star slot whose sprite is
		// still null is hidden by turning off its parent.
		if(star1.sprite == null)
		{
			star1.rectTransform.parent.gameObject.SetActive(false);
		}

		if(star2.sprite == null)
		{
			star2.rectTransform.parent.gameObject.SetActive(false);
		}

		if(star3.sprite == null)
		{
			star3.rectTransform.parent.gameObject.SetActive(false);
		}

	}

	/// <summary>
	/// Editor action that sorts the digit sprites by name with string.Compare, because
	/// SetLevelNumber uses their list positions as digit values.
	/// </summary>
	[ContextMenu("SortNumberSprite")]
	public void SortNumberSprite()
	{
		numberSpritArray.Sort(
			delegate(Sprite a, Sprite b)
			{
				return string.Compare( a.name, b.name);
				
			});
	}
}
