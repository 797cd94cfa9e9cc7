/*
 * A traffic follower whose lane sets its speed: the left lane doubles the default top speed, the
 * right lane restores it, and when it has no curve left it hands itself back to the fast pool.
 */
using System;
using UnityEngine;

public class TrackFollowerTraffic : TrackFollower {

		public override void SetLaneLeft () 
		{
				base.SetLaneLeft();
				topSpeed = topSpeedDefault * 2f;
		}
		
		public override void SetLaneRight () 
		{
				base.SetLaneRight();
				topSpeed = topSpeedDefault;
		}

		public override void SwitchLane()
		{
				if(laneTargetOffset.x == 1f)
						SetLaneLeft();
				else
						SetLaneRight();
		}

		public void SelectRandomLane()
		{
				int lane = UnityEngine.Random.Range(0,2);
				if(lane == 0)
						SetLaneLeft();
				else
						SetLaneRight();
		}

		protected override void OnBezierNull()
		{
				base.OnBezierNull();
				FastPoolManager.FastDestroy(FastPoolID, this.gameObject);
		}
}
