/*
 * Stores time-stamped sample lists for a replay, with a lookup that interpolates between the two
 * samples around a given time.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public struct ReplayValue<T> {
    public float time;
    public T value;

    public ReplayValue(float time, T value) {
        this.time = time;
        this.value = value;
    }
}

public class ReplayCollection<T> {
    public List<ReplayValue<T>> Values = new List<ReplayValue<T>>();

    [JsonIgnore]
    public System.Func<T, T, float, T> LerpMethod;

    int _replayIndex;
    /// <summary>
    /// Needs at least one sample, since Values[0] is read first. The scan runs forward from the
    /// last matched interval, so samples must be in rising time order. A time earlier than that
    /// interval, or at or past the last sample, returns false.
    /// </summary>
    public bool FindValueForTime(float time, out T value) {
        value = Values[0].value;

        for (int j = _replayIndex; j < Values.Count - 1; j++) {

            var position1 = Values[j];
            var position2 = Values[j + 1];

            // A time exactly equal to a sample time falls in the interval that starts there.
            if (time >= position1.time && time < position2.time) {
                // Gives the fraction of the way from position1 to position2. With samples at 1.0
                // and 1.2 and a time of 1.05, it is 1 - 0.15/0.2 = 0.25.
                float lerp = 1 - (position2.time - time) / (position2.time - position1.time);

                if (LerpMethod != null) {
                    value = LerpMethod(position1.value, position2.value, lerp);
                } else {
                    value = position1.value;
                }

                _replayIndex = j;

                return true;
            }
        }

        return false;
    }

    public void AddValueForTime(T value, float time) {
        Values.Add(new ReplayValue<T>(time, value));
    }
}

public class ReplayData {
    public CarSetup CarSetup;

    public ReplayCollection<Vector2> Positions = new ReplayCollection<Vector2>();
    public ReplayCollection<float> Rotations = new ReplayCollection<float>();
}
