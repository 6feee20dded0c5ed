/*
 * Creates a ranking avatar from a prefab in Resources, parented to a RectTransform, scales it to
 * fit that rect, and applies costume data to it. The constructor instantiates the prefab, caches
 * its SpriteRenderer and PvpAvatar, initializes the PvpAvatar and then fits the avatar.
 * FitRectransform reads the sprite bounds cached by the constructor. ChangeCostume parses a
 * slash-separated id string and passes the result to the PvpAvatar's skin controller.
 */
using UnityEngine;

public class Avatar
{
    private SpriteRenderer BaseRectangle;
    private GameObject RootObject;
    private PvpAvatar AvatarComponent;
    private RectTransform RootRect;
    /// <summary>
    /// Components are fetched before FitRectransform runs, because fitting reads BaseRectangle's
    /// bounds.
    /// </summary>
    public Avatar(RectTransform rect)
    {
        RootRect = rect;
        GameObject originAvatarPrefab = Resources.Load<GameObject>("AvatarPrefab/AvatarForRanking");
        GameObject AvatarGameObject = Object.Instantiate(originAvatarPrefab, rect.transform);

        RootObject = AvatarGameObject;
        this.BaseRectangle = AvatarGameObject.GetComponent<SpriteRenderer>();
        AvatarComponent = AvatarGameObject.GetComponent<PvpAvatar>();
        GetPvpAvatar().Initialize();
        FitRectransform(rect);
    }
    public PvpAvatar GetPvpAvatar()
    {
        return AvatarComponent;
    }
    public void SetActive(bool isActive)
    {
        RootObject.SetActive(isActive);
    }
    /// <summary>
    /// Scales the avatar so the sprite's world height becomes twice the rect's shorter world side,
    /// then moves it onto the rect. Example: rect 3 by 2 world units, sprite 4 high: min 2, doubled
    /// 4, ratio 1, so the scale stays the same.
    /// </summary>
    public void FitRectransform(RectTransform rect)
    {
        Vector3 realRectPosition = rect.transform.position;
        RectTransform rectdoc = rect;

        // These are the rect corners in the rect's local space, which are then transformed into
        // world space.
        var anchorMin = rectdoc.rect.center + new Vector2(-rectdoc.rect.width / 2, -rectdoc.rect.height / 2);
        var anchorMax = rectdoc.rect.center + new Vector2(rectdoc.rect.width / 2, rectdoc.rect.height / 2);
        var cam = rect.GetComponentInParent<Canvas>().worldCamera;
        Vector2 worldMin = rectdoc.TransformPoint(anchorMin);
        Vector2 worldMax = rectdoc.TransformPoint(anchorMax);
        Vector2 worldSize = worldMax - worldMin;
        Debug.Log(" wordld dddasdadas + " + worldSize.x + "<" + worldSize.y);
        float sb = (worldMax.y - worldMin.y);
        float sa = (worldMax.x - worldMin.x);
        // Ends up as the smaller of the world height and width.
        float min = sb;
        if (sb > sa)
        {
            min = sa;
        }
        else
        {
            min = sb;
        }
        min = min * 2;
        Debug.Log("min " + min);
        float size = BaseRectangle.bounds.size.y;
        Debug.Log("size" + size);
        float ratio = min / size;
        Debug.Log("ratio" + ratio);
        Debug.Log("root x scale origin : " + BaseRectangle.bounds.size.y);
        // The ratio multiplies the current local scale, so it works relative to whatever scale the
        // prefab already has; z is forced to 1.
        RootObject.transform.localScale = new Vector3(RootObject.transform.localScale.x * ratio, RootObject.transform.localScale.y * ratio, 1);
        RootObject.transform.position = realRectPosition;
        // The offset is added after the world position is set, so it is measured in the parent's
        // local units.
        RootObject.transform.localPosition += new Vector3(5, 0);

    }
    /// <summary>
    /// Expects at least five integers, as hat/mask/pant/swordType/swordRank. Fewer parts throw on
    /// indexing, and non-numeric parts make Convert.ToInt32 throw. Example "3/1/2/0/5" reads the
    /// skin size from data_sword_skin[5].evol_skin_size.
    /// </summary>
    public void ChangeCostume(string costumeString)
    {
        string[] datas = costumeString.Split('/');
        int HatId = System.Convert.ToInt32(datas[0]);
        int MaskId = System.Convert.ToInt32(datas[1]);
        int pantId = System.Convert.ToInt32(datas[2]);
        int swordType = System.Convert.ToInt32(datas[3]);
        int swordRankId = System.Convert.ToInt32(datas[4]);
        int swordSkinSize = 0;
        if (swordType == 0)
        {
            swordSkinSize = GameManager.instance.ep.data_sword_skin[swordRankId].evol_skin_size;
        }
        else if (swordType == 1)
        {
            swordSkinSize = GameManager.instance.ep.data_sword_skin[swordRankId].rift_skin_size;
        }
        else if (swordType == 2)
        {
            // Any sword type other than 0, 1 or 2 leaves the size at 0.
            swordSkinSize = 1;
        }
        // The argument order here differs from the order of fields in the string.
        UserSkinData userSkinData = new UserSkinData(HatId, swordSkinSize, swordRankId, swordType, MaskId, pantId);
        GetPvpAvatar().SkinController.SyncSkinData(userSkinData);
    }
}
