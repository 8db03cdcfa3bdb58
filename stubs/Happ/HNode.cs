// Stand-in for the host simulator's data tree: a node of a block's results, read from a plain
// text file. Lines are "<path> <quantity> <value> <value> ..." for a variable, whose elements are
// its points (labelled 1, 2, ...; the plug-in reads only how many there are), and
// "UNITS <quantity> <unit> <unit> ..." for the units of a physical quantity, the first being the
// one the results are in; those go into the tree under Units/<quantity>.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace AspenTech.AspenPlus.Happ
{
    public class HNode : IHNode
    {
        private readonly List<HNode> _elements = new List<HNode>();
        private readonly HApplication _application;

        private HNode(string label, HApplication application)
        {
            Label = label;
            _application = application;
        }

        public string Label { get; }

        /// <summary>The physical quantity of a variable (VELOCITY, LENGTH, ...).</summary>
        public string Quantity { get; private set; }

        public IHNodeCol Elements => new HNodeCol(_elements);

        public IHapp Application => _application;

        public IHNode FindNode(string path)
        {
            HNode node = this;
            foreach (string label in path.Split('/'))
            {
                node = node._elements.Find(e => e.Label == label);
                if (node == null)
                {
                    return null;
                }
            }
            return node;
        }

        /// <summary>Reads a results file into a tree and returns its root.</summary>
        public static HNode Read(TextReader reader)
        {
            HApplication application = new HApplication();
            HNode root = new HNode(string.Empty, application);
            application.Tree = root;
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                {
                    continue;
                }
                if (words.Length == 1)
                {
                    throw new FormatException("No quantity on the line: " + line);
                }
                if (words[0] == "UNITS")
                {
                    HNode units = root.Add("Units/" + words[1]);
                    for (int i = 2; i < words.Length; i++)
                    {
                        units._elements.Add(new HNode(words[i], application));
                    }
                    continue;
                }
                HNode variable = root.Add(words[0]);
                variable.Quantity = words[1];
                for (int i = 2; i < words.Length; i++)
                {
                    variable._elements.Add(new HNode((i - 1).ToString(CultureInfo.InvariantCulture), application));
                }
            }
            return root;
        }

        private HNode Add(string path)
        {
            HNode node = this;
            foreach (string label in path.Split('/'))
            {
                HNode element = node._elements.Find(e => e.Label == label);
                if (element == null)
                {
                    element = new HNode(label, _application);
                    node._elements.Add(element);
                }
                node = element;
            }
            return node;
        }

        private class HNodeCol : IHNodeCol
        {
            private readonly List<HNode> _elements;

            public HNodeCol(List<HNode> elements)
            {
                _elements = elements;
            }

            public int Count => _elements.Count;

            public string get_Label(int dimension, int location, object force) => _elements[location].Label;

            public IHNode this[object loc_or_name, object loc_or_name2, object loc_or_name3, object loc_or_name4, object loc_or_name5]
            {
                get
                {
                    if (loc_or_name is int index)
                    {
                        return index >= 0 && index < _elements.Count ? _elements[index] : null;
                    }
                    return _elements.Find(e => e.Label == loc_or_name as string);
                }
            }
        }

        private class HApplication : IHapp
        {
            public IHNode Tree { get; set; }
        }
    }
}
