/*
 * Builds a tree of result option nodes under a parent node, optionally inside a labeled group
 * node. Group attributes are flattened, and each named child goes into one sub-node per column
 * grouping name. A sub-node is created the first time its grouping name appears and reused after
 * that. Array attributes are attached directly as children. Both public entry points first call
 * AddResultOptionItemGroup, so a null or empty group name puts the children straight under the
 * given node.
 */
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.Controls.Shell;
using NationalInstruments.InstrumentFramework.Resources;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal static class ResultOptionItemViewModelHelper
    {
        public static void AddChildren(
            IEnumerable<IGroupViewModelAttribute> groupViewModelAttributes,
            IResultOptionItemViewModel resultOptionItemViewModel,
            string groupName)
        {
            AddChildrenViewModelAttributes(AddResultOptionItemGroup(resultOptionItemViewModel, groupName), groupViewModelAttributes);
        }

        public static void AddChildren(
            IEnumerable<IArrayViewModelAttribute> arrayViewModelAttributes,
            IResultOptionItemViewModel resultOptionItemViewModel,
            string groupName)
        {
            AddChildrenViewModelAttributesForArrayAttributes(AddResultOptionItemGroup(resultOptionItemViewModel, groupName), arrayViewModelAttributes);
        }

        private static void AddChildrenViewModelAttributes(
            IResultOptionItemViewModel itemNode,
            IEnumerable<IGroupViewModelAttribute> groupViewModelAttributes)
        {
            // Local to one call and keyed by column grouping name, so two calls with the same
            // grouping name make separate sub-nodes. Sub-nodes appear in the order their names
            // first show up: children with groupings A, B, A give node A with two attributes and
            // node B with one.
            var nestedGroupNodes = new Dictionary<string, IResultOptionItemViewModel>();

            foreach (var group in groupViewModelAttributes)
            {
                // Children with a null or empty Name are skipped and never create a grouping node.
                foreach (var item in group.Children.Where(v => !string.IsNullOrEmpty(v.Name)))
                {
                    var columnGroupingName = item.ColumnGroupingName;
                    // The grouping name is the dictionary key, so it must not be null.
                    if (!nestedGroupNodes.TryGetValue(columnGroupingName, out IResultOptionItemViewModel nestedGroupNode))
                    {
                        nestedGroupNode = new ResultOptionItemViewModel(columnGroupingName);
                        itemNode.AddChild(nestedGroupNode);
                        nestedGroupNodes.Add(columnGroupingName, nestedGroupNode);
                    }
                    nestedGroupNode.AddAttribute(item);
                }
            }
        }

        private static void AddChildrenViewModelAttributesForArrayAttributes(
           IResultOptionItemViewModel itemNode,
           IEnumerable<IArrayViewModelAttribute> arrayViewModelAttributes)
        {
            foreach (var attribute in arrayViewModelAttributes)
            {
                itemNode.AddChild(attribute);
            }
        }
        /// <summary>
        /// Returns the node that children should attach to. That is the given node itself when
        /// labelText is null or empty, otherwise a new child node labeled with labelText.
        /// </summary>
        private static IResultOptionItemViewModel AddResultOptionItemGroup(IResultOptionItemViewModel resultOptionItemViewModel, string labelText)
        {
            if (string.IsNullOrEmpty(labelText))
            {
                return resultOptionItemViewModel;
            }

            var labelItemNode = new ResultOptionItemViewModel(labelText);
            resultOptionItemViewModel.AddChild(labelItemNode);
            return labelItemNode;
        }
    }
}
