// Stand-in for Unity's UnityEngine.Animator: takes triggers and plays nothing (nothing animates here).
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public void SetTrigger(string name)
        {
        }
    }
}
