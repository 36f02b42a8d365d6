using System;
using System.Collections.Generic;

namespace Rennerex.Interfaces
{
    /// <summary>
    /// This class updates a class member or property lazily, or on-demand.
    /// It provides a mechanism to specify a retry count. Its goal is to work transparently.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class MethodUpdateManager<T>
    {
        private volatile bool isDirty = true;
        private object syncLock = new object();

        /// <summary>
        /// Constructs a new method update manager that provides the functionality of
        /// updating a class property/member, by triggering an update upon all class property/member reads.
        /// </summary>
        /// <param name="updateFunction">the function that updates the property/member</param>
        /// <param name="retryProcess">the number of times to retry if the update function fails</param>
        /// <param name="failureAction">what to do on failure either retry or abort</param>
        public MethodUpdateManager(Func<T> updateFunction, int retryProcess = 5, ActionOnFailure failureAction = ActionOnFailure.Abort)
        {
            RetryProcess = retryProcess;
            FailureAction = failureAction;
            UpdateFunction = updateFunction;
        }

        /// <summary>
        /// Retry count, getter property, only settable during construction
        /// </summary>
        public int RetryProcess { get; private set; }

        /// <summary>
        /// Update function to call, getter property, only settable during construction
        /// </summary>
        private Func<T> UpdateFunction { get; set; }

        /// <summary>
        /// Type signature of the possible behavior in the event of an update function failure
        /// </summary>
        public enum ActionOnFailure { Retry, Abort }

        /// <summary>
        /// Action to perform upon an update function failure, getter property, only settable during construction
        /// </summary>
        public ActionOnFailure FailureAction { get; private set; }

        /// <summary>
        /// This function performs the update process, calls the underlying update function and updates the property/member.
        /// This function basically serves to check if an update is needed and then perform an update if necessary
        /// Stops once it tried RetryProcess times, or once the update function didn't throw exception
        /// </summary>
        /// <returns></returns>
        public T PerformUpdate()
        {
            // Marked dirty before taking the lock so the loop below makes at least one attempt on
            // every call.
            isDirty = true;
            lock (syncLock) // performing updates, handling update method
            {
                int i;
                // The loop ends as soon as one attempt finishes without throwing, even if it
                // returned default, so only exceptions cause retries. A RetryProcess of zero or
                // less makes no attempt and returns default.
                for(i = 0; isDirty && i < RetryProcess; ++i)
                {
                    // Updating to Clean / good state
                    isDirty = false;
                    try
                    {
                        T returnvalue = UpdateFunction();
                        // A default result (null, 0) is treated as no value; it falls through and,
                        // since isDirty stays false, the call returns default.
                        if (!EqualityComparer<T>.Default.Equals(returnvalue, default(T)))
                        {
                            return returnvalue;
                        }
                    }
                    // Updating to Dirty / bad state
                    catch (Exception)
                    {
                        isDirty = true;    
                        // Abort rethrows the first failure. Retry swallows it and tries again;
                        // with RetryProcess 5 and every call throwing, that is five calls and then
                        // default.
                        if (FailureAction == ActionOnFailure.Abort) 
                        {
                            throw;
                        }
                    }
                }
                return default(T);
            }
        }
    }
}
