// Stand-in for uGUI's Button: a click, which reaches it here as the OnClick message, runs the
// listeners of onClick.
using System;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent
        {
            Action calls;

            public void AddListener(Action call)
            {
                calls += call;
            }

            public void Invoke()
            {
                if (calls != null)
                {
                    calls();
                }
            }
        }

        readonly ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
        }

        void OnClick()
        {
            onClick.Invoke();
        }
    }
}
