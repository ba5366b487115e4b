/*
 * Records a car's position and rotation at fixed intervals into a ReplayData, and replays a saved
 * ReplayData as a ghost. StartRecording runs a sampling coroutine until StopRecording hands the
 * data and car setup to UserData. Play dresses the car from the replay's setup and disables its
 * physics and collisions. Update then calls SampleTime each frame, and whenever no sample covers
 * the time, MakeNormal returns the car to physics. Recording and playback both time from
 * Game.singleton.startTime, so their samples line up.
 */
using System.Collections;
using UnityEngine;

public class CarRecorder : MonoBehaviour {
    /// <summary>
    /// Seconds between samples; 0.2 gives about five samples per second.
    /// </summary>
    public float RecordInterval = 0.2f;

    ReplayData _replayData;

    CarControl _targetCar;

    void Awake() {
        _targetCar = GetComponent<CarControl>();

        _replayData = new ReplayData();
    }

    /// <summary>
    /// Guards against a second WriteData coroutine writing into the same data.
    /// </summary>
    bool _recording;
    public void StartRecording() {
        if (_recording) {
            Debug.LogError("Already recording bro");
            return;
        }
        _recording = true;
        StartCoroutine(WriteData());
    }

    public void StopRecording() {
        // The coroutine sees this after its current wait and exits without sampling again.
        _recording = false;

        _replayData.CarSetup = UserData.CarSetup;
        UserData.ReplayData = _replayData;
    }

    public void SampleTime(float time) {
        Vector2 position;
        if (_replayData.Positions.FindValueForTime(time, out position)) {
            _targetCar.body.transform.position = position;

            _targetCar.frontWheel.transform.rotation = Quaternion.AngleAxis(wheelAngle, new Vector3(0, 0, 1));
            _targetCar.backWheel.transform.rotation = Quaternion.AngleAxis(wheelAngle, new Vector3(0, 0, 1));

            // Wheels turn 40 degrees per call whatever the car's speed. The modulo keeps the angle
            // in (-360, 0]: for example, -320 minus 40 is -360, which becomes 0.
            wheelAngle -= 40;

            wheelAngle %= 360;
        } else {
            MakeNormal();
        }

        float rotationZ;
        if (_replayData.Rotations.FindValueForTime(time, out rotationZ)) {
            _targetCar.body.transform.rotation = Quaternion.AngleAxis(rotationZ, new Vector3(0, 0, 1));
        }
    }

    IEnumerator WriteData() {
        float time = 0;

        while (_recording) {
            // Outside the Game menu state nothing is sampled, but the loop keeps waiting so that
            // sampling resumes when play does.
            if (Game.singleton.menuState != MenuState.Game) {
                yield return new WaitForSeconds(RecordInterval);

                continue;
            }

            time = Time.time - Game.singleton.startTime;

            _replayData.Positions.AddValueForTime(_targetCar.position, time);
            _replayData.Rotations.AddValueForTime(_targetCar.body.rotation, time);

            yield return new WaitForSeconds(RecordInterval);
        }

    }

    int wheelAngle = 0;

    public void Play(ReplayData replayData) {
        _replayData = replayData;

        // Setup Appearance
        _targetCar.driver.sprite = Resources.Load<Sprite>(Unlocked.UnlockedPartForId(PartType.Character, _replayData.CarSetup.characterId).partData.imagePath);
        _targetCar.assembler.SprayPaintId(_replayData.CarSetup.paintId);
        // Each body part is rebuilt from the unlocked part matching the recorded id, with its
        // recorded decoration; the wheels take no decoration.
        _targetCar.assembler.SetPart(PartType.Back, () => GameObject.Instantiate(Resources.Load<GameObject>(Unlocked.UnlockedPartForId(PartType.Back, _replayData.CarSetup.backId).partData.prefabPath)), false, Unlocked.UnlockedPartForId(PartType.Decoration, _replayData.CarSetup.backDecorationId).partData);
        _targetCar.assembler.SetPart(PartType.Front, () => GameObject.Instantiate(Resources.Load<GameObject>(Unlocked.UnlockedPartForId(PartType.Front, _replayData.CarSetup.frontId).partData.prefabPath)), false, Unlocked.UnlockedPartForId(PartType.Decoration, _replayData.CarSetup.frontDecorationId).partData);
        _targetCar.assembler.SetPart(PartType.Middle, () => GameObject.Instantiate(Resources.Load<GameObject>(Unlocked.UnlockedPartForId(PartType.Middle, _replayData.CarSetup.midId).partData.prefabPath)), false, Unlocked.UnlockedPartForId(PartType.Decoration, _replayData.CarSetup.midDecorationId).partData);
        _targetCar.assembler.SetPart(PartType.Wheel, () => GameObject.Instantiate(Resources.Load<GameObject>(Unlocked.UnlockedPartForId(PartType.Wheel, _replayData.CarSetup.wheelId).partData.prefabPath)), true);
        _targetCar.Sort();

        // Setup Physics
        _replayData.Positions.LerpMethod = Vector2.Lerp;
        _replayData.Rotations.LerpMethod = Mathf.Lerp;

        // With physics, crash checks, joints and colliders all off, the ghost moves only through
        // SampleTime and touches nothing.
        _targetCar.DisablePhysics(true, true);
        _targetCar.timedCrashDisableOverride = true;
        _targetCar.crashCheck.enabled = false;

        _playing = true;
        _targetCar.backWheelJoint.enabled = false;
        _targetCar.frontWheelJoint.enabled = false;

        foreach (var collider in _targetCar.colliders) {
            collider.enabled = false;
        }
    }

    bool didMakeNormal;

    /// <summary>
    /// Physics is restored on every call, but joints and colliders are re-enabled only the first
    /// time.
    /// </summary>
    void MakeNormal() {
        _targetCar.DisablePhysics(false, false);
        if (didMakeNormal)
            return;

        didMakeNormal = true;

        _targetCar.backWheelJoint.enabled = true;
        _targetCar.frontWheelJoint.enabled = true;

        foreach (var collider in _targetCar.colliders) {
            collider.enabled = true;
        }
    }

    bool _playing;

    void Update() {
        if (_playing && Game.singleton.menuState == MenuState.Game) {
            SampleTime(Time.time - Game.singleton.startTime);
        }
    }
}
