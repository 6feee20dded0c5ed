/*
 * Caches the formatted string of each BigInteger by key, reformatting through ConvertToLogZipStr
 * only when the value changes. The change test compares two string forms of the old and new value,
 * not the values themselves.
 */
using Keiwando.BigInteger;
using System;
using System.Collections.Generic;
using UnityEngine;

public class BigIntStringHolder
{
    BigIntStringfier stringfier = new BigIntStringfier();

    Dictionary<string, bigIntStringData> bigIntStorage = new Dictionary<string, bigIntStringData>();

    /// <summary>
    /// Dropping a key makes the next Convert for it format the value afresh.
    /// </summary>
    public void Remove(string key)
    {
        bigIntStorage.Remove(key);
    }
    
    public string Convert(string key, BigInteger bigIntvalue)
    {

        //이미 저장되어있던 경우
        if (bigIntStorage.ContainsKey(key))
        {
            var StringData = bigIntStorage[key];

            // If both string forms match, the cached string is returned even when the raw values
            // differ.
            if(StringData.originValue.ToLhamedString_second() == bigIntvalue.ToLhamedString_second()
                && StringData.originValue.ToLhamedString() == bigIntvalue.ToLhamedString())
            {
                
                Debug.Log("그냥 떄");
                return StringData.stringfyValue;
            }

            Debug.Log("변화 ㅇㅈ  .. ");
            // Otherwise the stored entry is updated in place with the new value and its new
            // string.
            bigIntStorage[key].stringfyValue = stringfier.ConvertToLogZipStr(bigIntvalue);
            bigIntStorage[key].originValue = bigIntvalue;

            return bigIntStorage[key].stringfyValue;

            //저장되어 있는 origin값이랑 같으면, StringValue를 반환합니다.
            //다르면, origin값을 갱신하고, Stringfy를 해서 
        }
        //처음 등록됨.
        else
        {
            var StringData  = new bigIntStringData();

            StringData.originValue = bigIntvalue;
            StringData.stringfyValue = stringfier.ConvertToLogZipStr(bigIntvalue);
            
            bigIntStorage.Add(key, StringData);
            return StringData.stringfyValue;
        }

    }

}

[Serializable]
public class bigIntStringData
{
    public BigInteger originValue;
    public string stringfyValue;
}
