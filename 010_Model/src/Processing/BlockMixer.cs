using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Elsalix.VelveTia.Utilities;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A mixer or matrix mixer: a mute per input, a level and mute per output and a crosspoint per input and output,
    /// made and removed with the block's nodes
    /// </summary>
    [System.Serializable]
    public class BlockMixer : Block, IMixerBlock
    {
        #region Constants

        private const string COMPONENT = "Model";
        private const string CLASSNAME = "BlockMixer";

        private const uint GAINSHARE_AUTO_MIXER = 68;
        private const uint GAINSHARE_AUTO_MATRIX_MIXER = 69;

        /// <summary>
        /// The node type of an automixer's cascade input pins (DBManager's AUTOMIXER_PIN): not mixer inputs
        /// </summary>
        internal const uint NODE_TYPE_CASCADE = 11;

        /* The catalogue's Grouping of a mixer parameter type, as DBManager.CreateMixerNodeParms picks them; any other
           Grouping (0) is a parameter of the block, which only the block's own group holds. */
        private const uint GROUPING_INPUT = 7;
        private static readonly uint[] GROUPINGS_OUTPUT = { 1, 8, 9, 15 };
        private static readonly uint[] GROUPINGS_CROSSPOINT = { 10, 11, 12 };

        private const int PRIORITY_LEVEL_INDEX = 3;
        private const uint METER_RULE_INPUT = 1;

        #endregion

        #region Private Members

        /* Block's constructor hands the parameters to TakeParameter before this class's constructor runs. */
        private List<Parameter> _takenParameters;
        private ObservableCollection<Parameter> _inputMuteParameters;
        private ParameterGroupList _outputParameters;
        private ParameterGroupListList _crosspointParameters;
        private List<Node> _inputNodes;
        private List<Node> _outputNodes;

        #endregion

        #region Constructor

        internal BlockMixer(ConfigManager configManager, MSG.Block message, Block parentBlock)
            : base(configManager, message, parentBlock)
        {
            PriorityLevel = BlockECMParameters[PRIORITY_LEVEL_INDEX];
            InputMeters = new ReadOnlyCollection<Meter>(BlockMeters.Where(m => m.Message.groupingRuleID == METER_RULE_INPUT).OrderBy(m => m.MeterIndex).ToList());
            OutputMeters = new ReadOnlyCollection<Meter>(BlockMeters.Where(m => m.Message.groupingRuleID != METER_RULE_INPUT).OrderBy(m => m.MeterIndex).ToList());

            readNodeParameters();
            makeMissingNodeParameters();
        }

        /// <summary>
        /// Makes the model object of a mixer block type: the gain-sharing ones are automixers
        /// </summary>
        internal static Block CreateMixer(ConfigManager configManager, MSG.Block message, Block parentBlock)
        {
            if (message.blockTypeId == GAINSHARE_AUTO_MIXER || message.blockTypeId == GAINSHARE_AUTO_MATRIX_MIXER)
                return new BlockAutomixer(configManager, message, parentBlock);
            return new BlockMixer(configManager, message, parentBlock);
        }

        #endregion

        #region Public Properties

        public ParameterGroupList OutputParameters
        {
            get { return _outputParameters ?? (_outputParameters = new ParameterGroupList()); }
        }

        public ObservableCollection<Parameter> InputMuteParameters
        {
            get { return _inputMuteParameters ?? (_inputMuteParameters = new ObservableCollection<Parameter>()); }
        }

        public ParameterGroupListList CrosspointParameters
        {
            get { return _crosspointParameters ?? (_crosspointParameters = new ParameterGroupListList()); }
        }

        public Parameter PriorityLevel { get; private set; }

        public IList<Meter> InputMeters { get; private set; }

        public IList<Meter> OutputMeters { get; private set; }

        #endregion

        #region Internal Members

        internal override IEnumerable<Parameter> Parameters
        {
            get
            {
                return base.Parameters
                    .Concat(InputMuteParameters)
                    .Concat(OutputParameters.SelectMany(g => g))
                    .Concat(CrosspointParameters.SelectMany(r => r).SelectMany(g => g));
            }
        }

        /// <summary>
        /// An input or output node added makes its parameters and its crosspoints with the nodes there; one removed takes them along
        /// </summary>
        protected internal override void OnNodesChanged(NodeGroup nodeGroup, Node node, bool added)
        {
            base.OnNodesChanged(nodeGroup, node, added);
            if (nodeGroup.Message.nodeTypeID == NODE_TYPE_CASCADE)
                return;
            bool input = InputNodeGroups.Contains(nodeGroup);
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "OnNodesChanged", Name, (added ? "Added " : "Removed ") + (input ? "input " : "output ") + node.Name);
            if (added)
            {
                if (makeNodeParameters(input))
                    nodes(input).Add(node);
            }
            else
            {
                removeNodeParameters(input, node);
            }
        }

        protected override bool TakeParameter(Parameter parameter)
        {
            if (!isNodeGrouping(parameter.Message.grouping))
                return false;
            takenParameters.Add(parameter);
            return true;
        }

        #endregion

        #region Private Methods

        private List<Parameter> takenParameters
        {
            get { return _takenParameters ?? (_takenParameters = new List<Parameter>()); }
        }

        private List<Node> nodes(bool input)
        {
            if (input)
                return _inputNodes ?? (_inputNodes = new List<Node>());
            return _outputNodes ?? (_outputNodes = new List<Node>());
        }

        private static bool isNodeGrouping(uint grouping)
        {
            return grouping == GROUPING_INPUT || GROUPINGS_OUTPUT.Contains(grouping) || GROUPINGS_CROSSPOINT.Contains(grouping);
        }

        /// <summary>
        /// The mixer's input or output nodes, in order (an automixer's cascade pins are not mixer inputs)
        /// </summary>
        private List<Node> mixerNodes(bool input)
        {
            return (input ? InputNodeGroups : OutputNodeGroups).Where(g => g.Message.nodeTypeID != NODE_TYPE_CASCADE).SelectMany(g => g).ToList();
        }

        /// <summary>
        /// Lays the node parameters out in the order they were made (parameter IDs grow): the block's own group first, then
        /// the group of each node added
        /// </summary>
        private void readNodeParameters()
        {
            Dictionary<uint, Parameter> taken = takenParameters.ToDictionary(p => p.Message.parameterId);
            _takenParameters = null;
            /* A copy of the block numbers its parameters in this order. */
            foreach (MSG.ParameterGroup group in Message.parameterGroups)
                group.parameters.Sort((a, b) => a.parameterId.CompareTo(b.parameterId));

            foreach (MSG.ParameterGroup group in Message.parameterGroups.Where(g => g.parameters.Any(p => taken.ContainsKey(p.parameterId))).OrderBy(g => g.parameters.Min(p => p.parameterId)).ToList())
            {
                List<Parameter> parameters = group.parameters.Where(p => taken.ContainsKey(p.parameterId)).Select(p => taken[p.parameterId]).ToList();
                bool blockGroup = group.parameters.Count > parameters.Count
                    || (parameters.Any(p => p.Message.grouping == GROUPING_INPUT) && parameters.Any(p => GROUPINGS_OUTPUT.Contains(p.Message.grouping)));
                place(group.parameterGroupId, parameters, blockGroup);
            }
            nodes(true).AddRange(mixerNodes(true).Take(InputMuteParameters.Count));
            nodes(false).AddRange(mixerNodes(false).Take(OutputParameters.Count));
        }

        /// <summary>
        /// CreateBlock makes one of each node parameter (the first input's, the first output's and their crosspoint): the other
        /// nodes of a new block get theirs here, inputs before outputs; a configuration being read has them already
        /// </summary>
        private void makeMissingNodeParameters()
        {
            foreach (bool input in new[] { true, false })
            {
                foreach (Node node in mixerNodes(input).Skip(nodes(input).Count))
                {
                    if (!makeNodeParameters(input))
                        return;
                    nodes(input).Add(node);
                }
            }
        }

        /// <summary>
        /// Makes the parameter group of a new input (its mute and its crosspoints with every output) or output (its parameters
        /// and its crosspoints with every input)
        /// </summary>
        private bool makeNodeParameters(bool input)
        {
            int count = input ? OutputParameters.Count : InputMuteParameters.Count;
            MSG.ParameterGroup message = null;
            ConfigManager.Write(db => { message = db.CreateMixerNodeParms(BlockID, input, count); return message.sql; });
            if (message == null)
                return false;
            Message.parameterGroups.Add(message);
            place(message.parameterGroupId, message.parameters.Select(p => new Parameter(ConfigManager, this, p)).ToList(), false);
            return true;
        }

        /// <summary>
        /// Puts the node parameters of one parameter group into the lists. The block's group holds the first input's mute, the
        /// first output's parameters and their crosspoint; an input's group its mute and its crosspoints with the outputs there
        /// before it, in output order; an output's group its parameters and its crosspoints with the inputs there before it
        /// </summary>
        private void place(uint parameterGroupID, List<Parameter> parameters, bool blockGroup)
        {
            Parameter mute = parameters.FirstOrDefault(p => p.Message.grouping == GROUPING_INPUT);
            List<Parameter> output = parameters.Where(p => GROUPINGS_OUTPUT.Contains(p.Message.grouping)).ToList();
            List<ParameterGroup> crosspoints = crosspointGroups(parameterGroupID, parameters.Where(p => GROUPINGS_CROSSPOINT.Contains(p.Message.grouping)));

            if (mute != null)
            {
                /* The crosspoints go first: the view models read them for every input there is. */
                List<ParameterGroup> inputCrosspoints = blockGroup ? new List<ParameterGroup>() : crosspoints;
                for (int i = 0; i < CrosspointParameters.Count && i < inputCrosspoints.Count; i++)
                    CrosspointParameters[i].Add(inputCrosspoints[i]);
                InputMuteParameters.Add(mute);
            }
            if (output.Count > 0 && (blockGroup || mute == null))
            {
                ParameterGroup outputGroup = new ParameterGroup(parameterGroupID);
                foreach (Parameter parameter in output)
                    outputGroup.Add(parameter);
                ParameterGroupList row = new ParameterGroupList();
                foreach (ParameterGroup crosspoint in crosspoints.Take(InputMuteParameters.Count))
                    row.Add(crosspoint);
                CrosspointParameters.Add(row);
                OutputParameters.Add(outputGroup);
            }
        }

        /// <summary>
        /// The crosspoints of a parameter group: CreateMixerNodeParms makes each crosspoint parameter type once per crosspoint,
        /// so the n-th of every type is the n-th crosspoint
        /// </summary>
        private static List<ParameterGroup> crosspointGroups(uint parameterGroupID, IEnumerable<Parameter> parameters)
        {
            List<List<Parameter>> byType = parameters.GroupBy(p => p.Message.parameterTypeID).Select(t => t.OrderBy(p => p.Message.parameterId).ToList()).ToList();
            List<ParameterGroup> crosspoints = new List<ParameterGroup>();
            int count = byType.Count == 0 ? 0 : byType.Max(t => t.Count);
            for (int i = 0; i < count; i++)
            {
                ParameterGroup crosspoint = new ParameterGroup(parameterGroupID);
                foreach (List<Parameter> type in byType.Where(t => i < t.Count))
                    crosspoint.Add(type[i]);
                crosspoints.Add(crosspoint);
            }
            return crosspoints;
        }

        /// <summary>
        /// Removes a removed node's parameters and its crosspoints, from the lists and from the configuration
        /// </summary>
        private void removeNodeParameters(bool input, Node node)
        {
            int index = nodes(input).IndexOf(node);
            if (index < 0)
                return;
            nodes(input).RemoveAt(index);
            List<Parameter> removed = new List<Parameter>();
            if (input)
            {
                removed.Add(InputMuteParameters[index]);
                InputMuteParameters.RemoveAt(index);
                foreach (ParameterGroupList row in CrosspointParameters.Where(r => index < r.Count))
                {
                    removed.AddRange(row[index]);
                    row.RemoveAt(index);
                }
            }
            else
            {
                removed.AddRange(OutputParameters[index]);
                OutputParameters.RemoveAt(index);
                if (index < CrosspointParameters.Count)
                {
                    removed.AddRange(CrosspointParameters[index].SelectMany(g => g));
                    CrosspointParameters.RemoveAt(index);
                }
            }
            foreach (Parameter parameter in removed)
            {
                uint parameterID = parameter.Message.parameterId;
                ConfigManager.Write(db => db.DeleteParameter(parameterID));
                MSG.ParameterGroup group = Message.parameterGroups.FirstOrDefault(g => g.parameters.Contains(parameter.Message));
                if (group != null)
                {
                    group.parameters.Remove(parameter.Message);
                    if (group.parameters.Count == 0)
                        Message.parameterGroups.Remove(group);
                }
            }
        }

        #endregion
    }
}
