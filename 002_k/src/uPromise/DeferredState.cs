/*
 * Lists the three states a deferred value can take: pending, resolved or rejected.
 */
namespace uPromise
{
    /// <summary>
    /// Pending is zero, so an unassigned field of this type reads as Pending.
    /// </summary>
    public enum DeferredState { Pending, Resolved, Rejected }
}
