/*
 * One row of the high score board. FreshItem shows a record's name and score, or placeholders.
 * ShowSpecial turns on the highlight, and ShowNormal turns it off and resets it. HighScore drives
 * these calls and sets targetRankId and the rank sprite.
 */
using UnityEngine;

using DG.Tweening;
using UnityEngine.UI;




public class HighScoreItem : MonoBehaviour
{
    //动画+特效

    public Image rankId;
    public int targetRankId;

    public HighScoreRecord targetRecrod;
    public Text rankNameTextMesh;
    public Text rankScoreTextMesh;

    public RectTransform infoRoot;

    public Image specialFrame;



    public ParticleSystem[] flashStarParticleSystem;

    public bool showInSpecial;
    public float specialFillAmoutTweenTime = 1;
    public UITween[] specialTween;

    public float moveSpeed = 2;


    public Vector3 zoomOutScale = Vector3.one;
    public Vector3 zoomInScale = Vector3.one * 1.2f;

    public float zoomTweenTime = 1;





    public string emptyPlayerNameString = "-";
    public string emptyScoreString = "-";

    public Vector3 emptyScoreSpriteScale;
    public Vector3 normalSpriteScale = Vector3.one;
    [ContextMenu("InitComponent")]
    void InitComponent()
    {
        rankId = gameObject.transform.Find("Rank").gameObject.GetComponent<Image>();
        rankNameTextMesh = gameObject.transform.Find("Name").gameObject.GetComponent<Text>();
        rankScoreTextMesh = gameObject.transform.Find("Score").gameObject.GetComponent<Text>();
        specialFrame = gameObject.transform.Find("Frame").gameObject.GetComponent<Image>();

    }


    void Start()
    {
        showInSpecial = false;
    }

    // Update is called once per frame
    void Update()
    {
        // While showInSpecial is set, the frame fills toward 1 at moveSpeed per unscaled second,
        // so it keeps advancing while Time.timeScale is 0.
        if (showInSpecial)
        {
            if (specialFrame.fillAmount < 1)
            {
                specialFrame.fillAmount = Mathf.MoveTowards(specialFrame.fillAmount, 1, Time.unscaledDeltaTime * moveSpeed);
            }
        }

    }



    [ContextMenu("ShowSpecial")]
    public void ShowSpecial()
    {
        for (int i = 0; i < flashStarParticleSystem.Length; i++)
        {
            flashStarParticleSystem[i].Play();
        }

        specialFrame.DOFillAmount(1, specialFillAmoutTweenTime).SetUpdate(true);

        for (int i = 0; i < specialTween.Length; i++)
        {
            specialTween[i].Show();
        }

        infoRoot.DOKill();
        infoRoot.localScale = zoomOutScale;
        // Loops forever as a yoyo pulse between the two scales; the DOKill in ShowNormal is what
        // stops it.
        infoRoot.DOScale(zoomInScale, zoomTweenTime).SetUpdate(true).SetLoops(-1, LoopType.Yoyo);
    }

    [ContextMenu("ShowNormal")]
    public void ShowNormal()
    {
        for (int i = 0; i < flashStarParticleSystem.Length; i++)
        {
            flashStarParticleSystem[i].Stop();
        }

        // Tweens are killed before the values are reset, or a running fill or pulse would
        // overwrite them on the next frame.
        specialFrame.DOKill();
        specialFrame.fillAmount = 0;
        showInSpecial = false;

        infoRoot.DOKill();
        infoRoot.localScale = zoomOutScale;
    }
    public void FreshItem(HighScoreRecord record)
    {

        this.targetRecrod = record;
        // Clears any highlight fill left over from an earlier record.
        specialFrame.fillAmount = 0;
        // A null record or a score of -1 shows the placeholders. The score text then takes
        // emptyScoreSpriteScale, which is Vector3.zero unless set in the inspector.
        if (record == null || record.score == -1)
        {
            rankNameTextMesh.text = emptyPlayerNameString;
            rankScoreTextMesh.text = emptyScoreString;
            rankScoreTextMesh.rectTransform.localScale = emptyScoreSpriteScale;
        }
        else
        {
            rankNameTextMesh.text = record.playerName;
            rankScoreTextMesh.text = record.score.ToString();
            rankScoreTextMesh.rectTransform.localScale = normalSpriteScale;
        }


    }
}
