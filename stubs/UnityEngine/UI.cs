// A stand-in for Unity's UI package (UnityEngine.UI): only the members that the scripts and the player call.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        // Each button its own listeners, never copied.
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call)
            {
                listeners.Add(call);
            }

            // A click: the listeners in the order added; one that throws is logged and the rest go on.
            public void Invoke()
            {
                foreach (Action call in listeners.ToArray())
                {
                    try
                    {
                        call();
                    }
                    catch (Exception e)
                    {
                        Debug.Log(e);
                    }
                }
            }
        }
    }

    public class Toggle : MonoBehaviour
    {
        /// <summary>
        /// A plain field: setting it raises no onValueChanged, unlike Unity's Toggle.
        /// </summary>
        public bool isOn;
    }
}
