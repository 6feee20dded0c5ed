// Stand-in for UnityEngine's WWWForm: src/ posts only empty forms (its values go in the query).
namespace UnityEngine
{
    public class WWWForm
    {
    }
}
