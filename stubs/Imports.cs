// Stand-ins for namespaces that the scripts import and never call: one empty type each, so that
// the imports resolve.
namespace UnityEngine.AI
{
    public class NavMeshAgent
    {
    }
}

namespace UnityEngine.Advertisements
{
    public class Advertisement
    {
    }
}

namespace DG.Tweening
{
    public class DOTween
    {
    }
}
