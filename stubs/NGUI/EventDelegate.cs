// Stand-in for NGUI's EventDelegate: a callback, equal to another with the same target and method.
public class EventDelegate {

	public delegate void Callback();

	Callback callback;

	public EventDelegate(Callback pcallback) {
		callback = pcallback;
	}

	public void Execute() {
		callback();
	}

	public override bool Equals(object pother) {
		EventDelegate _other = pother as EventDelegate;
		return _other != null && callback.Target == _other.callback.Target && callback.Method == _other.callback.Method;
	}

	public override int GetHashCode() {
		return callback.Method.GetHashCode();
	}
}
