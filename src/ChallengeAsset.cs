using UnityEngine;
using System.Collections;

/// <summary>
/// The pooled object of a challenge. Its cycle starts when it is taken from the pool and stops
/// when it goes back; after SetSuccess or SetFailure it may still turn inactive but not active
/// again.
/// </summary>
public class ChallengeAsset : MonoBehaviour
{
    public bool isActive;
    public bool isEnabled;

    public void SetActive(bool pactive, float pdelay)
    {
        StartCoroutine(SetActiveDelayed(pactive, pdelay));
    }

    private IEnumerator SetActiveDelayed(bool pactive, float pdelay)
    {
        yield return new WaitForSeconds(pdelay);

        if (pactive && !isEnabled)
            yield break;

        isActive = pactive;
        OnSetActive();
        StartCoroutine(OnSetActiveCoroutine());
    }

    protected virtual void OnSetActive()
    {
    }

    protected virtual IEnumerator OnSetActiveCoroutine()
    {
        yield break;
    }

    public virtual void SetSuccess()
    {
        isEnabled = false;
    }

    public virtual void SetFailure()
    {
        isEnabled = false;
    }

    public virtual void Update()
    {
    }

    #region Pool
    public void OnPoolGet()
    {
        isEnabled = true;
        SetActive(false, 0f);
    }

    public virtual void OnPoolReturn()
    {
        isEnabled = false;
        isActive = false;
        StopAllCoroutines();
        CancelInvoke();
    }
    #endregion
}
