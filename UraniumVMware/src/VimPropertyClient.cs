/*
 * Wraps property reads and task waits against a vSphere API session held by VimSession. Each query
 * builds a PropertyFilterSpec and sends it through the session's property collector. One path
 * lists objects of one type below a container with a single fixed property, and the public lookups
 * then scan that list. Another path reads named properties of a single object. Task waiting
 * instead registers a filter on the task and polls WaitForUpdates until the task reports success
 * or error.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Threading;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

using VimApi_55;

public sealed class VimPropertyClient {
    /// <summary>
    /// Supplied by the constructor and shared with whoever created it. The service and service
    /// content are fetched from it again on each call.
    /// </summary>
    private VimSession session;

    public VimPropertyClient(VimSession vimSession) {
        session = vimSession;
    }

    /// <summary>
    /// Creates a recursive container view of the given type under container, or under the root
    /// folder when container is null. It then asks the property collector for one property of each
    /// object in that view.
    /// </summary>
    private ObjectContent[] RetrieveContainerObjects(ManagedObjectReference container, string type) {
        TraversalSpec traversalSpec1;
        ObjectSpec objectSpec1;
        PropertySpec propertySpec1;
        PropertyFilterSpec propertyFilterSpec1;
        ManagedObjectReference viewManager = session.GetServiceContent().viewManager;
        ManagedObjectReference propertyCollector = session.GetServiceContent().propertyCollector;
        // Interaction.IIf evaluates both arguments, so GetRootFolder is called even when a
        // container is given.
        ManagedObjectReference mor = session.GetService().CreateContainerView(viewManager, (ManagedObjectReference)Interaction.IIf(container == null, session.GetRootFolder(), container), new string[] { type }, true);
        objectSpec1 = new ObjectSpec();
        objectSpec1.obj = mor;
        // Setting skip to true keeps the view object itself out of the results; the traversal spec
        // below walks from the view to the objects it lists.
        objectSpec1.skip = true;
        traversalSpec1 = new TraversalSpec();
        traversalSpec1.name = StringTable.gw(201400395);
        traversalSpec1.path = StringTable.gw(201400400);
        traversalSpec1.skip = false;
        traversalSpec1.type = StringTable.gw(201400421);
        objectSpec1.selectSet = new TraversalSpec[] { traversalSpec1 };
        propertySpec1 = new PropertySpec();
        propertySpec1.type = type;
        // Only one property path is requested, so callers read each object's value as propSet[0].
        propertySpec1.pathSet = new string[] { StringTable.gw(201403331) };
        propertyFilterSpec1 = new PropertyFilterSpec();
        propertyFilterSpec1.objectSet = new ObjectSpec[] { objectSpec1 };
        propertyFilterSpec1.propSet = new PropertySpec[] { propertySpec1 };
        PropertyFilterSpec[] specArray1 = new PropertyFilterSpec[] { propertyFilterSpec1 };
        return session.GetService().RetrieveProperties(propertyCollector, specArray1);
    }

    /// <summary>
    /// Reads the named properties of one object. Skip is false so the object itself is reported,
    /// and the property type is taken from the reference.
    /// </summary>
    private ObjectContent[] RetrieveObjectProperties(ManagedObjectReference obj, string[] propertyNames) {
        ManagedObjectReference propertyCollector = session.GetServiceContent().propertyCollector;
        ObjectSpec objectSpec1 = new ObjectSpec();
        objectSpec1.obj = obj;
        objectSpec1.skip = false;
        PropertySpec propertySpec1 = new PropertySpec();
        propertySpec1.type = obj.type;
        propertySpec1.pathSet = propertyNames;
        PropertyFilterSpec propertyFilterSpec1 = new PropertyFilterSpec();
        propertyFilterSpec1.objectSet = new ObjectSpec[] { objectSpec1 };
        propertyFilterSpec1.propSet = new PropertySpec[] { propertySpec1 };
        PropertyFilterSpec[] specArray1 = new PropertyFilterSpec[] { propertyFilterSpec1 };
        return session.GetService().RetrieveProperties(propertyCollector, specArray1);
    }

    public object GetPropertyValue(ManagedObjectReference obj, string propertyName) {
        ObjectContent[] array = this.RetrieveObjectProperties(obj, new string[] { propertyName });
        object objectValue = null;
        // No returned object, or a null propSet, yields null. Only the first returned property is
        // used.
        if (((int)array.Length > 0 && array[0].propSet != null)) {
            // GetObjectValue copies boxed value types, so the caller gets its own box.
            objectValue = RuntimeHelpers.GetObjectValue(array[0].propSet[0].val);
        }
        return objectValue;
    }

    /// <summary>
    /// Returns the first object in the view whose fetched property equals value, or null when none
    /// matches. The comparison uses VB object equality with binary text comparison.
    /// </summary>
    public ManagedObjectReference FindObjectByProperty(ManagedObjectReference container, string type, string value) {
        ObjectContent[] objectContent1 = this.RetrieveContainerObjects(container, type);
        ManagedObjectReference managedObjectReference1 = null;
        ObjectContent[] item = objectContent1;
        for (int index = 0; (index < (int)item.Length); index++) {
            ObjectContent objectContent2 = item[index];
            if (Operators.ConditionalCompareObjectEqual(objectContent2.propSet[0].val, value, false)) {
                managedObjectReference1 = objectContent2.obj;
                break;
            }
        }
        return managedObjectReference1;
    }

    /// <summary>
    /// Each element is a two-item ArrayList holding the object reference and then its fetched
    /// property value, in server order; no objects gives an empty list.
    /// </summary>
    public ArrayList GetPropertyPairs(ManagedObjectReference container, string type) {
        ObjectContent[] objectContent1 = this.RetrieveContainerObjects(container, type);
        int index;
        ArrayList list;
        ArrayList list1 = new ArrayList();
        ObjectContent[] item = objectContent1;
        for (index = 0; (index < (int)item.Length); index++) {
            ObjectContent objectContent2 = item[index];
            list = new ArrayList();
            list.Add(objectContent2.obj);
            list.Add(RuntimeHelpers.GetObjectValue(objectContent2.propSet[0].val));
            list1.Add(list);
        }
        return list1;
    }

    /// <summary>
    /// Blocks the calling thread until the task reaches success, printing each progress change. It
    /// throws with the fault's message if the task reaches error.
    /// </summary>
    public void WaitForTask(ManagedObjectReference task) {
        int index;
        UpdateSet updateSet;
        PropertyChange[] propertyChange2;
        ObjectSpec objectSpec1;
        PropertySpec propertySpec1;
        PropertyFilterSpec propertyFilterSpec1;
        TaskInfoState taskInfoState1;
        string text2;
        ManagedObjectReference propertyCollector = session.GetServiceContent().propertyCollector;
        objectSpec1 = new ObjectSpec();
        objectSpec1.obj = task;
        objectSpec1.skip = false;
        propertySpec1 = new PropertySpec();
        propertySpec1.type = task.type;
        // The loop below treats these three properties as state, progress and fault, matching them
        // by the same keys.
        propertySpec1.pathSet = new string[] { StringTable.gw(201400433), StringTable.gw(201401216), StringTable.gw(201401260) };
        propertyFilterSpec1 = new PropertyFilterSpec();
        propertyFilterSpec1.objectSet = new ObjectSpec[] { objectSpec1 };
        propertyFilterSpec1.propSet = new PropertySpec[] { propertySpec1 };
        // The filter must be destroyed afterwards, or it stays registered on the collector. It is
        // destroyed on both the success and the error path.
        ManagedObjectReference filter = session.GetService().CreateFilter(propertyCollector, propertyFilterSpec1, true);
        string text1 = string.Empty;
        // queued is only a placeholder that keeps the loop going until an update sets the real
        // state.
        taskInfoState1 = TaskInfoState.queued;
        int progress = 0;
        LocalizedMethodFault fault = null;
        do {
            // An empty version asks for the full current values first; passing back each returned
            // version then waits only for later changes.
            updateSet = session.GetService().WaitForUpdates(propertyCollector, text1);
            text1 = updateSet.version;
            // Only the update for this task's filter is read, and its first object. Updates from
            // other filters on the collector are skipped.
            PropertyFilterUpdate filterUpdate = null;
            // The loop does not break, so if several updates match, the last one is used.
            foreach (PropertyFilterUpdate candidate in updateSet.filterSet) {
                if (candidate.filter != null && candidate.filter.Value == filter.Value) {
                    filterUpdate = candidate;
                }
            }
            // In a do-while, continue jumps to the condition check, so an update for other filters
            // skips the sleep and waits again at once.
            if (filterUpdate == null) {
                continue;
            }
            propertyChange2 = filterUpdate.objectSet[0].changeSet;
            for (index = 0; (index < (int)propertyChange2.Length); index++) {
                PropertyChange change1 = propertyChange2[index];
                text2 = change1.name;
                if (Operators.CompareString(text2, StringTable.gw(201400433), false) == 0) {
                    // The value is converted to an integer and cast to TaskInfoState; the cast
                    // does not check that the value is a defined member.
                    taskInfoState1 = (TaskInfoState)Conversions.ToInteger(change1.val);
                    continue;
                }
                if (Operators.CompareString(text2, StringTable.gw(201401216), false) == 0) {
                    progress = Conversions.ToInteger(change1.val);
                    Console.WriteLine(StringTable.gw(201401279) + progress.ToString());
                    continue;
                }
                if (Operators.CompareString(text2, StringTable.gw(201401260), false) != 0) {
                    continue;
                }
                fault = (LocalizedMethodFault)change1.val;
            }
            // The state is checked only after every change in the update has been applied, so a
            // fault sent together with the error state is already stored.
            if (taskInfoState1 == TaskInfoState.error) {
                session.GetService().DestroyPropertyFilter(filter);
                throw new Exception(fault.localizedMessage);
            }
            // Pauses 200 milliseconds before the next WaitForUpdates call.
            Thread.Sleep(200);
        } while (taskInfoState1 != TaskInfoState.success);
        Console.WriteLine(StringTable.gw(201401295));
        session.GetService().DestroyPropertyFilter(filter);
    }
}
