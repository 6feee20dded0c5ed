using UnityEngine;

/// <summary>
/// Empty data record with only a parameterless constructor, so a serialized instance carries no
/// fields.
/// </summary>
[System.Serializable]  // Unity에서 시리얼라이즈 시킬 양식을 추가해줌.
public class Data_Perk
{
    public Data_Perk()
    {
       
    }

   
}
