/*
 * Applies a user's skin to a player's renderers and animators by loading assets from Resources.
 * The constructor finds the helmet, back, sword and body components by fixed child names under the
 * player transform. SyncSkinData turns each id into a Resources path and assigns what it loads.
 * Helmet and back become sprites and the body gets an animator controller. The sword gets an
 * animator controller when one exists at its path, and a sprite otherwise.
 */
using System.IO;
using UnityEngine;

public class SkinGraphicController
{
    private SpriteRenderer HelmetRenderer;
    private SpriteRenderer BackRenderer;
    private SpriteRenderer SwordRenderer;
    private Animator BodyAnimator;
    private Animator SwordAnimator;

    readonly string helmetRootPath = "helmet"; // filepath로 리소스를 로드하기 위한 root 경로
    readonly string backRootPath = "back";
    readonly string bodyRootPath = "Player";
    readonly string swordRootPath = "Sword";
    readonly string riftSwordRootPath = "Rift_Sword";
    readonly string epicSwordRootPath = "EpicSword";

    public SkinGraphicController(Transform playerTransform)
    {
        // 모두 끄집어내서 연결
        HelmetRenderer = playerTransform.Find("Img_Player").Find("Helmet").Find("img_helmet").gameObject.GetComponent<SpriteRenderer>();
        BackRenderer = playerTransform.Find("Img_Player").Find("Back").Find("img_back").gameObject.GetComponent<SpriteRenderer>();
        SwordRenderer = playerTransform.Find("Sword").Find("Sword_Ani").gameObject.GetComponent<SpriteRenderer>();
        SwordAnimator = playerTransform.Find("Sword").Find("Sword_Ani").gameObject.GetComponent<Animator>();
        BodyAnimator = playerTransform.Find("Img_Player").gameObject.GetComponent<Animator>();
    }

    /// <summary>
    /// Parts are applied in the order helmet, back, body, sword, and each loader assigns whatever
    /// Resources returns, so one missing asset does not stop the rest.
    /// </summary>
    public void SyncSkinData(UserSkinData useSkinData)
    {
        string helmetpath = GetHelmetPath(useSkinData.HelmetId);
        SyncHelmet(helmetpath);
        string backpath = GetBackPath(useSkinData.BackId);
        SyncBack(backpath);
        string bodypath = GetBodyPath(useSkinData.BodyId);
        SyncBody(bodypath);
        string swordpath = GetSwordPath(useSkinData.SwordId);
        SyncSword(swordpath);
    }

    private void SyncSword(string path)
    {
        var tempgr = Resources.Load<RuntimeAnimatorController>(path);
        if (tempgr != null)
        {
            SetSwordAnimator(path);
        }
        else
        {
            SetSwordRenderer(path);
        }
    }

    private void SetSwordRenderer(string swordSpritePath)
    {
        // Clearing the controller stops an earlier animated sword from overwriting the sprite set
        // on the next line.
        SwordAnimator.runtimeAnimatorController = null;
        SwordRenderer.sprite = Resources.Load<Sprite>(swordSpritePath);
    }

    private void SetSwordAnimator(string swordAnimConPath)
    {
        RuntimeAnimatorController tempAnimCon = Resources.Load<RuntimeAnimatorController>(swordAnimConPath);
        if (tempAnimCon == null)
        {
            Debug.Log("dd2");
        }
        SwordAnimator.runtimeAnimatorController = tempAnimCon;
    }


    private void SyncBody(string bodyAnimConPath)
    {
        RuntimeAnimatorController tempAnimCon = Resources.Load<RuntimeAnimatorController>(bodyAnimConPath);
        Debug.Log(bodyAnimConPath);
        if (tempAnimCon == null)
        {
            Debug.Log("dd2");
        }
        // A missing controller is only logged, and null is still assigned, which leaves the body
        // without animations.
        BodyAnimator.runtimeAnimatorController = tempAnimCon;
    }

    void SyncHelmet(string helmetSpritePath)
    {
        Sprite tempSprite = Resources.Load<Sprite>(helmetSpritePath);
        Debug.Log(helmetSpritePath);
        if (tempSprite == null)
        {
            Debug.Log("DD");
        }
        HelmetRenderer.sprite = tempSprite;
    }

    void SyncBack(string backSpritePath)
    {
        Sprite tempSprite = Resources.Load<Sprite>(backSpritePath);
        if (tempSprite == null)
        {
            Debug.Log("DD");
        }
        BackRenderer.sprite = tempSprite;

    }

    string GetBodyPath(string bodyId)
    {
        return Path.Combine(bodyRootPath, bodyId);
    }

    string GetHelmetPath(string helmetID)
    {
        return Path.Combine(helmetRootPath, helmetID);
    }

    string GetBackPath(string backId)
    {
        return Path.Combine(backRootPath, backId);
    }

    string GetSwordPath(string swordId)
    {
        // Sword ids are underscore-separated with the kind first and only the first three parts
        // are read. For example, none_3_1 gives Sword/3_1 and rift_3_1 gives Rift_Sword/rift_3_1.
        string[] tempSplit = swordId.Split('_');

        if (tempSplit.Length > 1)
        {
            string kindStr = tempSplit[0];
            if (kindStr == "none")
            {
                string tempStr = tempSplit[1] + "_" + tempSplit[2];
                string path = Path.Combine(swordRootPath, tempStr);
                return path;
            }
            else if (kindStr == "rift")
            {
                string tempStr = "rift_" + tempSplit[1] + "_" + tempSplit[2];
                string path = Path.Combine(riftSwordRootPath, tempStr);
                return path;
            }
            else if (kindStr == "epic")
            {
                // For epic swords the third part is parsed as a number and the asset name comes
                // from the epic sword data. For example, epic_x_5 loads, under EpicSword, the name
                // that id 5 maps to.
                int toLoadSwordID = int.Parse(tempSplit[2]);
                string tempStr = EpicSwordManager.instance.DataHolder.GetSwordId(toLoadSwordID);

                string path = Path.Combine(epicSwordRootPath, tempStr);
                return path;
            }
            else
            {
                // Unknown kinds throw instead of returning a path, and so do ids without an
                // underscore.
                throw new System.Exception("Not supported sword id format : " + swordId);
            }
        }
        else
            throw new System.Exception("Not supported sword id format : " + swordId);
    }
}
