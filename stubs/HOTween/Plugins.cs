// Stand-in for HOTween's plugins (Holoville.HOTween.Plugins): how a tween's end value is given and how a Vector3 property moves, written from the scripts' calls.
using UnityEngine;

namespace Holoville.HOTween.Plugins.Core
{
    public abstract class ABSTweenPlugin
    {
        internal readonly bool isRelative;

        internal ABSTweenPlugin(bool isRelative)
        {
            this.isRelative = isRelative;
        }

        // The end value for a property starting at start: the plugin's value, or start plus it when relative.
        internal abstract Vector3 End(Vector3 start, bool relative);

        // The value to set at amount (0 start, 1 end), given the property's current value.
        internal abstract Vector3 Value(Vector3 current, Vector3 start, Vector3 end, float amount);
    }
}

namespace Holoville.HOTween.Plugins
{
    using Holoville.HOTween.Plugins.Core;

    public class PlugVector3 : ABSTweenPlugin
    {
        readonly Vector3 endValue;

        public PlugVector3(Vector3 endValue, bool isRelative = false) : base(isRelative)
        {
            this.endValue = endValue;
        }

        internal override Vector3 End(Vector3 start, bool relative)
        {
            return relative ? start + endValue : endValue;
        }

        internal override Vector3 Value(Vector3 current, Vector3 start, Vector3 end, float amount)
        {
            return amount == 1 ? end : amount == 0 ? start : start + (end - start) * amount;
        }
    }

    // Moves only y; x and z stay whatever the property holds.
    public class PlugVector3Y : ABSTweenPlugin
    {
        readonly float endValue;

        public PlugVector3Y(float endValue, bool isRelative = false) : base(isRelative)
        {
            this.endValue = endValue;
        }

        internal override Vector3 End(Vector3 start, bool relative)
        {
            start.y = relative ? start.y + endValue : endValue;
            return start;
        }

        internal override Vector3 Value(Vector3 current, Vector3 start, Vector3 end, float amount)
        {
            current.y = amount == 1 ? end.y : amount == 0 ? start.y : start.y + (end.y - start.y) * amount;
            return current;
        }
    }
}
