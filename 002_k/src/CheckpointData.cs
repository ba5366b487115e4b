/*
 * Holds one checkpoint's state as anti-cheat obscured values, with the two priority pools kept as
 * JSON strings. SetInteractivePool and SetTrackPartPool store a pool as text, and the matching
 * properties rebuild it from that text on every read, so a setter must run before its getter can
 * return a pool. GetObjectData writes every value under the fixed key constants, using the
 * encrypted form of each obscured value.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Checkpoint state, saved as JSON (UserData.SavedCheckpoint) through its public members and the
/// two pool strings marked JsonProperty.
/// </summary>
public class CheckpointData : ISerializable {
	/// <summary>
	/// Leaves every value at its default, and both pool strings stay null until their setters run.
	/// </summary>
	public CheckpointData() { }
	
	public ObscuredInt index { get; set; }
	
	public ObscuredInt randomIndex { get; set; }
	
	public ObscuredVector2 checkpointStartPosition { get; set; }
	
	public ObscuredFloat checkPointTime { get; set; }
	
	public ObscuredInt savedMaxX { get; set; }
	
	public ObscuredInt coinIndex { get; set; }
	
	public ObscuredString seed { get; set; }
	
	public ObscuredInt revivesUsed { get; set; }
	
	[JsonIgnore]
	public PriorityPool<Interactive> interactivePool {
		get { return JsonConvert.DeserializeObject<PriorityPool<Interactive>>(serializedInteractivePool); }
	}
	
	[JsonIgnore]
	public PriorityPool<TrackPart> trackPartPool {
		// Each read deserializes a new pool. Edits are kept only after they are stored again with
		// SetTrackPartPool.
		get { return JsonConvert.DeserializeObject<PriorityPool<TrackPart>>(serializedTrackPartPool); }
	}
	
	/// <summary>
	/// A plain field, not an obscured value, so GetObjectData stores the array as it is.
	/// </summary>
	public long[] splitTimes;
	
	public void GetObjectData(SerializationInfo info, StreamingContext context) {
		// Each obscured value is written in the form GetEncrypted returns, so the serialized data
		// never holds the plain numbers.
		info.AddValue(indexKey, index.GetEncrypted());
		info.AddValue(randomIndexKey, randomIndex.GetEncrypted());
		info.AddValue(checkpointStartPositionKey, checkpointStartPosition.GetEncrypted());
		info.AddValue(checkpointTimeKey, checkPointTime.GetEncrypted());
		info.AddValue(savedMaxXKey, savedMaxX.GetEncrypted());
		info.AddValue(coinIndexKey, coinIndex.GetEncrypted());
		info.AddValue(seedKey, seed.GetEncrypted());
		info.AddValue(revivesUsedKey, revivesUsed.GetEncrypted());
		// The pools are written as their JSON text, which the setters have already produced.
		info.AddValue(interactivePoolKey, serializedInteractivePool);
		info.AddValue(trackPartPoolKey, serializedTrackPartPool);
		info.AddValue(splitTimesKey, splitTimes);
	}
	
	public void SetInteractivePool(PriorityPool<Interactive> interactivePool) {
		serializedInteractivePool = JsonConvert.SerializeObject(interactivePool);
	}
	
	public void SetTrackPartPool(PriorityPool<TrackPart> trackPartPool) {
		serializedTrackPartPool = JsonConvert.SerializeObject(trackPartPool);
	}
	
	/// <summary>
	/// JsonProperty makes Json.NET include this private field. That lets the pools survive a JSON
	/// round trip even though the pool properties are JsonIgnore.
	/// </summary>
	[JsonProperty]
	string serializedInteractivePool;
	
	[JsonProperty]
	string serializedTrackPartPool;
	
	/// <summary>
	/// These names become the keys in GetObjectData's output, so renaming one changes the stored
	/// data layout.
	/// </summary>
	const string indexKey = "index";
	
	const string randomIndexKey = "randomIndex";
	
	const string checkpointStartPositionKey = "checkpointStartPosition";
	
	const string checkpointTimeKey = "checkPointTime";
	
	const string savedMaxXKey = "savedMaxX";
	
	const string coinIndexKey = "coinIndex";
	
	const string seedKey = "seed";
	
	const string revivesUsedKey = "revivesUsed";
	
	const string interactivePoolKey = "interactivePool";
	
	const string trackPartPoolKey = "trackPartPool";
	
	const string splitTimesKey = "splitTimes";
}
