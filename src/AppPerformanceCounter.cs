/*
 * Wraps Windows performance counters for named categories. Each AppPerformance makes sure its
 * category exists, adds itself to a static technical or business list, and caches writable
 * PerformanceCounter objects keyed by counter and instance name. Update and Increment find or
 * create a counter through GetPerformanceCounter and change it under the instance's lock object.
 * The AppPerformanceCounter handles returned by GetAppPerformanceCounter share that same lock. The
 * static Enabled flag gates every Update and Increment across all instances, and the static
 * GetCounters methods read every registered category back as one pipe-separated string.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;

namespace RENBEMEX.Common
{
    /// <summary>
    /// Dictionary key that pairs a counter name with an instance name. Two keys are equal only when
    /// both names match under ordinary string equality, and the hash comes from the two names
    /// joined together.
    /// </summary>
    class CounterKey
    {
        string m_Counter = null;
        string m_Instance = null;


        public string Counter
        {
            get { return m_Counter; }
        }

        public string Instance
        {
            get { return m_Instance; }
        }

        public CounterKey(string counter, string instance)
        {
            m_Counter = counter;
            m_Instance = instance;
        }

        public override int GetHashCode()
        {
            return (m_Counter + m_Instance).GetHashCode();

        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is CounterKey)) { return false; }

            CounterKey comparedKey = (CounterKey)obj;

            return Counter.Equals(comparedKey.Counter) && Instance.Equals(comparedKey.Instance);
        }

    }

    /// <summary>
    /// This class encapsulates the performance counter associated with the category and supports the update methods of the same.
    /// </summary>
    public class AppPerformanceCounter : IAppPerformanceCounter
    {
        /// <summary>
        /// Holds null when GetPerformanceCounter could not build the counter, and DataValue then
        /// throws on access.
        /// </summary>
        PerformanceCounter counter = null;
        /// <summary>
        /// This is the lockObject of the AppPerformance that made this handle, so DataValue reads
        /// and writes are serialized with that instance's Update and Increment calls on any of its
        /// counters.
        /// </summary>
        object lockObject = null;

        /// <summary>
        /// Reads or replaces the raw value directly, without checking the static Enabled flag that
        /// gates AppPerformance.Update.
        /// </summary>
        public long DataValue
        {
            get
            {
                lock (lockObject)
                {
                    return counter.RawValue;
                }
            }

            set
            {
                lock (lockObject)
                {
                    counter.RawValue = value;
                }
            }
        }

        internal AppPerformanceCounter(PerformanceCounter performanceCounter, object counterLockObject)
        {
            counter = performanceCounter;
            lockObject = counterLockObject;
        }
    }

    /// <summary>
    /// This class encapsulates the performance counters. The constructor makes a check to see if the category exists. If not, 
    /// a new category and the associated counters are created.
    /// </summary>
    public class AppPerformance
    {
        /// <summary>
        /// Every instance whose constructor completes is added to one of these lists and never
        /// removed; the static GetCounters methods report from them.
        /// </summary>
        private static IList<AppPerformance> PerformanceStore = new List<AppPerformance>();
        private static IList<AppPerformance> BusinessPerformanceStore = new List<AppPerformance>();
        /// <summary>
        /// Guards only the static Enabled flag, not the stores or the counters.
        /// </summary>
        private static object m_Lock = new object();
        private static bool m_Enabled = true;
        private string m_Category;
        private PerformanceCategoryType m_CategoryType;
        /// <summary>
        /// Serializes all value changes to this instance's counters, including changes made through
        /// AppPerformanceCounter handles.
        /// </summary>
        object lockObject = new object();

        /// <summary>
        /// This class encapsulates the performance counter. This maintains the collection of the 
        /// counter associated with a category
        /// </summary>
        Dictionary<CounterKey, PerformanceCounter> CounterInformation = new Dictionary<CounterKey, PerformanceCounter>();

        /// <summary>
        /// Property to retrieve or set the app performance enabled flag.
        /// This is a public static property and applies to all instances of app performance.
        /// If disabled, the Update will be not be attempted on the counter.
        /// </summary>
        public static bool Enabled
        {
            get
            {
                lock (m_Lock)
                {
                    return m_Enabled;
                }
            }
            set
            {
                lock (m_Lock)
                {
                    m_Enabled = value;
                }
            }
        }

        /// <summary>
        /// Property to retrieve the performance Category ///
        /// </summary>
        public string Category
        {
            get { return m_Category; }
        }

        public PerformanceCategoryType CategoryType
        {
            get { return m_CategoryType; }
        }

        /// <summary>
        /// Constructor for the AppPerformance Class. If the category exists, it will not be recreated. What this
        /// means is that the list of counters may not be refreshed if a category already exists. This parameter takes in
        /// the category and the list of the counters.
        /// </summary>
        /// <param name="category"></param>
        /// <param name="counters"></param>
        public AppPerformance(string category, string[] counters)
        {

            m_Category = category;
            m_CategoryType = PerformanceCategoryType.TECHNICAL;
            // If the existence check itself throws, the category is treated as missing and
            // creation is attempted.
            bool exists = false;
            try
            {
                exists = PerformanceCounterCategory.Exists(Category);
            }
            catch (Exception)
            {

                exists = false;
            }
            try
            {

                if (!exists)
                {
                    // Each name serves as both counter name and help text, and every counter is a
                    // 64-bit NumberOfItems64 value; for example { "Count", "ThreadID" } yields two
                    // such counters.
                    CounterCreationData[] counterCreationData = new CounterCreationData[counters.Length];
                    for (int index = 0; index < counters.Length; index++)
                    {
                        counterCreationData[index] = new CounterCreationData(counters[index], counters[index], PerformanceCounterType.NumberOfItems64);
                    }

                    CounterCreationDataCollection collections = new CounterCreationDataCollection(counterCreationData);

                    // If creation throws, only the message is printed and the instance is not
                    // added to any store, but it can still be used. Unknown leaves the category open
                    // to named instances (as AutoQueue's) as well as to the unnamed counter.
                    PerformanceCounterCategory.Create(Category, Category,
                            PerformanceCounterCategoryType.Unknown, collections);
                }

                // This overload always registers the instance in the technical store.
                lock (PerformanceStore)
                {
                    PerformanceStore.Add(this);
                }

            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Works like the two-argument constructor, but categoryType chooses the static store:
        /// TECHNICAL joins PerformanceStore, and any other value joins BusinessPerformanceStore.
        /// </summary>
        public AppPerformance(string category, PerformanceCategoryType categoryType, string[] counters)
        {

            m_Category = category;
            m_CategoryType = categoryType;
            bool exists = false;
            try
            {
                exists = PerformanceCounterCategory.Exists(Category);
            }
            catch (Exception)
            {

                exists = false;
            }
            try
            {

                if (!exists)
                {
                    CounterCreationData[] counterCreationData = new CounterCreationData[counters.Length];
                    for (int index = 0; index < counters.Length; index++)
                    {
                        counterCreationData[index] = new CounterCreationData(counters[index], counters[index], PerformanceCounterType.NumberOfItems64);
                    }

                    CounterCreationDataCollection collections = new CounterCreationDataCollection(counterCreationData);

                    PerformanceCounterCategory.Create(Category, Category,
                            PerformanceCounterCategoryType.Unknown, collections);
                }

                if (CategoryType == PerformanceCategoryType.TECHNICAL)
                {
                    lock (PerformanceStore)
                    {
                        PerformanceStore.Add(this);
                    }
                }
                else
                {
                    lock (BusinessPerformanceStore)
                    {
                        BusinessPerformanceStore.Add(this);
                    }
                }

            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }


        /// <summary>
        /// Returns a handle even when the counter could not be created, in which case the handle
        /// wraps null.
        /// </summary>
        public IAppPerformanceCounter GetAppPerformanceCounter(string counter, string instance)
        {
            PerformanceCounter performanceCounter = GetPerformanceCounter(counter, instance);
            return new AppPerformanceCounter(performanceCounter, lockObject);
        }


        /// <summary>
        /// This method is responsible for actually getting the counter information.
        /// if the counter has never been obtained, then the counter is created and added to the 
        /// internal collection (cache)
        /// </summary>
        /// <param name="counter"></param>
        /// <param name="instance"></param>
        /// <returns></returns>
        private PerformanceCounter GetPerformanceCounter(string counter, string instance)
        {

            // The cache lock is held from the lookup to the store, so two callers that miss the
            // same key at once build and zero the counter only once.
            CounterKey key = new CounterKey(counter, instance);

            PerformanceCounter performanceCounter = null;
            lock (CounterInformation)
            {
                CounterInformation.TryGetValue(key, out performanceCounter);
                try
                {
                    if (performanceCounter == null)
                    {

                        // A blank or whitespace-only instance name opens the counter without an
                        // instance. A null instance throws here; the catch below handles it and null
                        // is returned, so the Update methods do nothing.
                        if (instance.Trim().Length > 0)
                        {
                            // Passing readOnly false makes the counter writable, which RawValue and
                            // Increment need.
                            performanceCounter = new PerformanceCounter(Category, counter, instance, false);
                        }
                        else
                        {
                            performanceCounter = new PerformanceCounter(Category, counter, false);
                        }
                        lock (lockObject)
                        { 
                            // Writing 1 and then 0 leaves every newly cached counter at zero, whatever
                            // value it held before.
                            performanceCounter.RawValue = 1;
                            performanceCounter.RawValue = 0;
                        }
                        CounterInformation[key] = performanceCounter;
                    }
                }
                catch (Exception e)
                {
                    // On failure the error is only printed. The method returns null if construction
                    // failed, or the built but uncached counter if a later step failed.
                    Console.WriteLine(e.Message);
                }
            }

            return performanceCounter;
        }

        /// <summary>
        /// This method is responsible for incrementing (by 1) of the counter.
        /// It gets the counter related to category handled by this class instance
        /// The counter could be an instance or a normal counter. 
        /// Irrespective of that, if the underlying counter does not exist, it
        /// will be created
        /// </summary>
        /// <param name="counter"></param>
        /// <param name="instance"></param>
        /// <returns></returns>
        public void Update(string counter, string instance)
        {
            // When the static Enabled flag is false, the call returns before any counter is looked
            // up or created.
            if (!Enabled) return;
            PerformanceCounter performanceCounter = GetPerformanceCounter(counter, instance);

            if (performanceCounter == null) { return; }
            lock (lockObject)
            {

                performanceCounter.Increment();
            }
        }
        /// <summary>
        /// This method is responsible for setting the raw value of the counter.
        /// It gets the counter related to category handled by this class instance
        /// without an instance name. 
        /// If the underlying counter does not exist, it
        /// will be created
        /// </summary>
        /// <param name="counter"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public void Update(string counter, long value)
        {
            if (!Enabled) return;

            // The empty instance name sends GetPerformanceCounter to the no-instance constructor.
            // The key (counter, "") is cached separately from any named instance.
            PerformanceCounter performanceCounter = GetPerformanceCounter(counter, "");

            if (performanceCounter == null) { return; }

            lock (lockObject)
            {
                performanceCounter.RawValue = value;
            }

        }

        /// <summary>
        /// Sets an absolute value rather than adding to it; for example Update("Count", "Q1", 7)
        /// leaves Count for Q1 at 7 whatever it held before.
        /// </summary>
        public void Update(string counter, string instance, long value)
        {
            if (!Enabled) return;

            PerformanceCounter performanceCounter = GetPerformanceCounter(counter, instance);

            if (performanceCounter == null) { return; }

            lock (lockObject)
            {
                performanceCounter.RawValue = value;
            }

        }

        /// <summary>
        /// Ensures that the counter is incremented.
        /// </summary>
        /// <param name="counterName"></param>
        /// <param name="instanceName"></param>
        public void Increment(string counterName, string instanceName)
        {
            // Follows the same path as Update(counter, instance), adding 1 under the instance
            // lock.
            if (!Enabled) return;
            PerformanceCounter performanceCounter = GetPerformanceCounter(counterName, instanceName);
            if (performanceCounter == null) { return; }
            lock (lockObject)
            {
                performanceCounter.Increment();
            }
        }

        /// <summary>
        /// This method returns a string which is a combination of the name and the value of all 
        /// the counters inluding the instances of the counters that are created
        /// for this category
        /// </summary>
        /// <returns></returns>
        public string GetAppCounters()
        {
            String appPerformanceData = "";
            // Reads live values for the whole category from the system, not from the cache.
            // Nothing here catches exceptions, so a failed read reaches the caller of GetCounters.
            PerformanceCounterCategory counterCategory = new PerformanceCounterCategory(Category);
            {
                // ReadCategory returns one InstanceDataCollection per counter, each mapping
                // instance names to samples. The collections are copied to arrays so they can be
                // indexed, and each pass of the outer loop reports its own counter.
                InstanceDataCollectionCollection instanceDataCollection = counterCategory.ReadCategory();
                for (int index = 0; index < instanceDataCollection.Count; index++)
                {
                    InstanceDataCollection[] instanceCollection = new InstanceDataCollection[instanceDataCollection.Values.Count];
                    instanceDataCollection.Values.CopyTo(instanceCollection, 0);

                    InstanceData[] instanceData = new InstanceData[instanceCollection[index].Values.Count];
                    instanceCollection[index].Values.CopyTo(instanceData, 0);

                    for (int instanceIndex = 0; instanceIndex < instanceData.Length; instanceIndex++)
                    {
                        // Each entry is appended as counter_instance=value| so a counter Count
                        // with instance Q1 holding 5 adds Count_Q1=5|.
                        appPerformanceData = appPerformanceData
                                                + instanceCollection[index].CounterName + "_"
                                                + instanceData[instanceIndex].InstanceName + "="
                                                + instanceData[instanceIndex].RawValue.ToString() + "|";
                    }

                }
            }
            return appPerformanceData;
        }
        /// <summary>
        /// Copies each store under its lock and reads the categories outside it, so a slow read
        /// does not block constructors that are registering instances. Technical categories come
        /// first, then business ones, all joined into one string.
        /// </summary>
        public static string GetCounters()
        {
            string counters = "";
            AppPerformance counter;
            AppPerformance[] copy = null;
            lock (PerformanceStore)
            {

                copy = new AppPerformance[PerformanceStore.Count];
                PerformanceStore.CopyTo(copy, 0);
            }
            for (int ctr = 0; ctr < copy.Length; ctr++)
            {
                counter = copy[ctr];
                counters = counters + counter.GetAppCounters();

            }
            copy = null;
            lock (BusinessPerformanceStore)
            {

                copy = new AppPerformance[BusinessPerformanceStore.Count];
                BusinessPerformanceStore.CopyTo(copy, 0);
            }
            for (int ctr = 0; ctr < copy.Length; ctr++)
            {
                counter = copy[ctr];
                counters = counters + counter.GetAppCounters();

            }
            return counters;
        }

        /// <summary>
        /// Reports only the store that matches categoryType; any other value returns an empty
        /// string.
        /// </summary>
        public static string GetCounters(PerformanceCategoryType categoryType)
        {
            string counters = "";
            AppPerformance counter;

            switch (categoryType)
            {
                case PerformanceCategoryType.TECHNICAL:
                    {                        
                        AppPerformance[] copy = null;
                        lock (PerformanceStore)
                        {

                            copy = new AppPerformance[PerformanceStore.Count];
                            PerformanceStore.CopyTo(copy, 0);
                        }
                        for (int ctr = 0; ctr < copy.Length; ctr++)
                        {
                            counter = copy[ctr];
                            counters = counters + counter.GetAppCounters();

                        }
                        break;
                    }
                case PerformanceCategoryType.BUSINESS:
                    {

                        AppPerformance[] copy = null;
                        lock (BusinessPerformanceStore)
                        {

                            copy = new AppPerformance[BusinessPerformanceStore.Count];
                            BusinessPerformanceStore.CopyTo(copy, 0);
                        }
                        for (int ctr = 0; ctr < copy.Length; ctr++)
                        {
                            counter = copy[ctr];
                            counters = counters + counter.GetAppCounters();

                        }

                        break;
                    }
                default: break;
            }
            return counters;
        }
    }
}
