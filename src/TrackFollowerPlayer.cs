using UnityEngine;

/// <summary>
/// Move player along a Straight path, which is generated automatically after reach the end
/// </summary>
public class TrackFollowerPlayer : TrackFollower {

		public override void HandleEventResetGame ()
		{
				initialized = false;
		}
		
		public override void Init(StreetElement pstreet)
		{
				base.Init(pstreet);
				// Starts one unit to the right of the curve.
				transform.position += transform.right;
		}

		protected override void OnBezierComplete()
		{
				base.OnBezierComplete();
				// Extends the track every time a curve ends, so the road keeps going ahead of the
				// player.
				GeneratorStatic.Instance.ExtendTrack(true, true);
		}

		public override void SetLaneLeft () 
		{
				base.SetLaneLeft();
		}

		public override void SetLaneRight () 
		{
				base.SetLaneRight();
		}
}
