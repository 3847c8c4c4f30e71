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
        internal abstract object End(object start, bool relative);

        // The value to set at amount (0 start, 1 end, beyond for increments), given the property's current value.
        internal abstract object Value(object current, object start, object end, float amount);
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

        internal override object End(object start, bool relative)
        {
            return relative ? (Vector3)start + endValue : endValue;
        }

        internal override object Value(object current, object start, object end, float amount)
        {
            Vector3 a = (Vector3)start;
            Vector3 b = (Vector3)end;
            return amount == 1 ? b : amount == 0 ? a : a + (b - a) * amount;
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

        internal override object End(object start, bool relative)
        {
            Vector3 v = (Vector3)start;
            v.y = relative ? v.y + endValue : endValue;
            return v;
        }

        internal override object Value(object current, object start, object end, float amount)
        {
            Vector3 v = (Vector3)current;
            float a = ((Vector3)start).y;
            float b = ((Vector3)end).y;
            v.y = amount == 1 ? b : amount == 0 ? a : a + (b - a) * amount;
            return v;
        }
    }
}
