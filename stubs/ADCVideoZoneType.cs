// Stand-in for the ad SDK's enum of video zone types; no ad service runs here, and the game names
// none of its values.
public enum ADCVideoZoneType {
}
