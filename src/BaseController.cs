/*
 * Empty virtual Awake, Start and pause hooks for subclasses to override.
 */
using UnityEngine;

public class BaseController : MonoBehaviour
{
    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {
    }

    public virtual void OnApplicationPause(bool pause)
    {
    }
}
