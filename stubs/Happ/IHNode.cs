// Stand-in for the host simulator's automation API: the interfaces of its data tree.
namespace AspenTech.AspenPlus.Happ
{
    /// <summary>A node of the host's data tree.</summary>
    public interface IHNode
    {
        /// <summary>The node at a '/'-separated path of element labels below this one, or null.</summary>
        IHNode FindNode(string path);

        IHNodeCol Elements { get; }

        IHapp Application { get; }
    }

    /// <summary>The elements of a node.</summary>
    public interface IHNodeCol
    {
        int Count { get; }

        /// <summary>The label of the element at that location.</summary>
        string get_Label(int dimension, int location, object force);

        /// <summary>The element with that label, or at that index, or null.</summary>
        IHNode this[object loc_or_name, object loc_or_name2, object loc_or_name3, object loc_or_name4, object loc_or_name5] { get; }
    }

    /// <summary>The host application; its Tree is the root of the data tree.</summary>
    public interface IHapp
    {
        IHNode Tree { get; }
    }
}
