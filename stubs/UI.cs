// Stand-in for Unity's UI, event system and Cinemachine: what the scripts read and set, nothing drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;

        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Button : MonoBehaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            private readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call)
            {
                listeners.Add(call);
            }

            public void Invoke()
            {
                listeners.ForEach(x => x());
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
    }

    public class StandaloneInputModule : MonoBehaviour
    {
        public bool forceModuleActive;
    }
}

namespace UnityEngine.Windows
{
    /// <summary>
    /// Present so that the namespace exists; System.IO.File does the work.
    /// </summary>
    public static class File
    {
    }
}

namespace Cinemachine
{
    public struct LensSettings
    {
        public float Dutch;
    }

    public class CinemachineFreeLook : MonoBehaviour
    {
        public LensSettings m_Lens;
    }
}
