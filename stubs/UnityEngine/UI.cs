// Stand-in for the Unity engine: UI components, events and the video module's placeholder.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase { }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() => new List<UnityAction>(calls).ForEach(c => c());
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg0) => new List<UnityAction<T0>>(calls).ForEach(c => c(arg0));
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    // The host's click invokes onClick.
    public class Button : Behaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class Text : Behaviour
    {
        public string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
    }

    public class Image : Behaviour
    {
        public Sprite overrideSprite { get; set; }
    }
}

namespace UnityEngine.Video
{
    // Placeholder: the video module, which no script here calls.
    public class VideoPlayer : Behaviour { }
}
