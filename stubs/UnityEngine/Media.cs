// Stand-in for the Unity engine: audio, particles and animators as plain state; nothing sounds or plays.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool mute;
        public bool loop;
        float end = -1;

        // Playing until its clip's length has passed (for ever when it loops); with no clip it does not play.
        public bool isPlaying
        {
            get { return end >= 0 && (loop || Time.unscaledTime < end); }
        }

        public void Play()
        {
            end = clip != null ? Time.unscaledTime + clip.length : -1;
        }

        public void Stop()
        {
            end = -1;
        }
    }

    public class ParticleSystem : Component
    {
        public float emissionRate = 10;
        public float startSpeed = 5;
        public bool playOnAwake = true;
        bool? playing;

        // Playing from its start when its scene leaves Play On Awake on, until it is stopped.
        public bool isPlaying
        {
            get { return playing ?? playOnAwake; }
        }

        public bool isStopped
        {
            get { return !isPlaying; }
        }

        public void Play()
        {
            playing = true;
        }

        public void Stop()
        {
            playing = false;
        }
    }

    public enum AvatarIKGoal
    {
        LeftFoot,
        RightFoot,
        LeftHand,
        RightHand
    }

    // Holds its parameters and IK goals; the player sends OnAnimatorIK to its object each frame while it is enabled.
    public class Animator : Behaviour
    {
        public readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public readonly Dictionary<AvatarIKGoal, Vector3> ikPositions = new Dictionary<AvatarIKGoal, Vector3>();
        public readonly Dictionary<AvatarIKGoal, Quaternion> ikRotations = new Dictionary<AvatarIKGoal, Quaternion>();
        public readonly Dictionary<AvatarIKGoal, float> ikPositionWeights = new Dictionary<AvatarIKGoal, float>();
        public readonly Dictionary<AvatarIKGoal, float> ikRotationWeights = new Dictionary<AvatarIKGoal, float>();

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public float GetFloat(string name)
        {
            float value;
            return floats.TryGetValue(name, out value) ? value : 0;
        }

        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition)
        {
            ikPositions[goal] = goalPosition;
        }

        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation)
        {
            ikRotations[goal] = goalRotation;
        }

        public void SetIKPositionWeight(AvatarIKGoal goal, float value)
        {
            ikPositionWeights[goal] = value;
        }

        public void SetIKRotationWeight(AvatarIKGoal goal, float value)
        {
            ikRotationWeights[goal] = value;
        }
    }
}
