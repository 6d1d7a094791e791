// Stands in for TapjoyEvent of the Tapjoy ad service (not rebuilt): only the type that ITapjoyEvent names.
public class TapjoyEvent {
}
