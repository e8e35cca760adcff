using System;
using System.Linq;
using System.Runtime.Serialization;
using Elsalix.VelveTia.Enums;
using Elsalix.VelveTia.MVVM;
using Elsalix.VelveTia.Utilities;
using MSG = Elsalix.common.messages.model;

namespace Elsalix.Rooster.Model
{
    /// <summary>
    /// A wire on the processing workspace from an output node to an input node, drawn between two grid points
    /// </summary>
    [Serializable]
    public class Wire : ObservableObject, ISerializable
    {
        private const string COMPONENT = "Model";
        private const string CLASSNAME = "Wire";

        private readonly ConfigManager _configManager;
        private MSG.Wire _message;

        /// <summary>
        /// Draws a new wire; its ends connect to the nodes at those grid points
        /// </summary>
        public Wire(ConfigManager configManager, double x1, double y1, double x2, double y2)
            : this(configManager, null, x1, y1, x2, y2)
        {
            // Either end may be the output: each node is picked by its direction, and when no end
            // is on a node of that direction it stays null.
            Node output = new[] { End1.Node, End2.Node }.FirstOrDefault(n => n != null && n.Direction == AudioDirection.OUTPUT);
            Node input = new[] { End1.Node, End2.Node }.FirstOrDefault(n => n != null && n.Direction == AudioDirection.INPUT);
            Logger.log(ElsalixException.Severity.INFORMATION, COMPONENT, CLASSNAME, "Wire", "", x1 + "," + y1 + " - " + x2 + "," + y2);
            configManager.Write(db =>
            {
                // A missing input or output is stored as node 0.
                _message = db.CreateWire(input == null ? 0 : input.NodeID, output == null ? 0 : output.NodeID, x1, y1, x2, y2);
                _message.valid = isValid(input, output);
                return _message.sql + writeValid(db);
            });
            RaisePropertyChanged("Valid");
        }

        /// <summary>
        /// A wire read from the configuration file
        /// </summary>
        internal Wire(ConfigManager configManager, MSG.Wire message)
            : this(configManager, message, message.X1, message.Y1, message.X2, message.Y2)
        {
        }

        /// <summary>
        /// The wire is in the configuration's list before its ends join their nodes, whose view models look it up there
        /// </summary>
        private Wire(ConfigManager configManager, MSG.Wire message, double x1, double y1, double x2, double y2)
            : base(false)
        {
            _configManager = configManager;
            _message = message;
            End1 = new EndPoint(this, x1, y1);
            End2 = new EndPoint(this, x2, y2);
            configManager.Wires.Add(this);
            End1.Node = configManager.FindNode(x1, y1);
            End2.Node = configManager.FindNode(x2, y2);
        }

        /// <summary>
        /// A copy of a wire for the clipboard: its two ends alone, joined to nothing
        /// </summary>
        private Wire(SerializationInfo info, StreamingContext context)
            : base(false)
        {
            // _configManager and _message stay null, so the copy is never Valid, is always
            // Visible, and Delete does nothing.
            End1 = new EndPoint(this, info.GetDouble("X1"), info.GetDouble("Y1"));
            End2 = new EndPoint(this, info.GetDouble("X2"), info.GetDouble("Y2"));
        }

        /// <summary>
        /// Only the four coordinates go to the clipboard, not the nodes or the stored wire.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("X1", End1.X);
            info.AddValue("Y1", End1.Y);
            info.AddValue("X2", End2.X);
            info.AddValue("Y2", End2.Y);
        }

        #region Public Properties

        public EndPoint End1 { get; private set; }
        public EndPoint End2 { get; private set; }

        /// <summary>
        /// The wire joins an output node to an input node that has no other wire
        /// </summary>
        public bool Valid
        {
            get { return _message != null && _message.valid; }
        }

        public bool Visible
        {
            get { return _message == null || _message.visible; }
        }

        #endregion

        public void Delete()
        {
            if (_configManager == null)
                return;
            _configManager.Write(db => db.DeleteWire(_message));
            End1.Node = null;
            End2.Node = null;
            _configManager.Wires.Remove(this);
            RaiseObjectDeleted();
        }

        /// <summary>
        /// Moves the wire's ends; an end that leaves its node is no longer connected
        /// </summary>
        internal void EndsMoved()
        {
            bool disconnected = false;
            foreach (EndPoint end in new[] { End1, End2 })
            {
                // Coordinates are compared exactly, so an end stays joined only while it sits on
                // its node's own point.
                if (end.Node != null && (end.Node.X != end.X || end.Node.Y != end.Y))
                {
                    end.Node = null;
                    disconnected = true;
                }
            }
            // Moving only ever clears Valid, and an end moved onto a node is not joined here.
            if (disconnected)
                _message.valid = false;
            _message.X1 = End1.X;
            _message.Y1 = End1.Y;
            _message.X2 = End2.X;
            _message.Y2 = End2.Y;
            // The Valid row is written only when this move disconnected an end.
            _configManager.Write(db => disconnected ? db.UpdateWire(_message) + writeValid(db) : db.UpdateWire(_message));
            if (disconnected)
                RaisePropertyChanged("Valid");
        }

        /// <summary>
        /// Writes the wire's Valid flag to the file
        /// </summary>
        private string writeValid(Elsalix.Rooster.Data.DBManager db)
        {
            // Runs at once and is also returned for the caller's SQL; a valid wire with ID 7 gives
            // "UPDATE WiringHarness SET Valid = 1 WHERE WiringHarnessID = 7;".
            string valid = "UPDATE WiringHarness SET Valid = " + (_message.valid ? 1 : 0) + " WHERE WiringHarnessID = " + _message.wiringHarnessID + ";";
            db.ExecuteSQL(valid);
            return valid;
        }

        private bool isValid(Node input, Node output)
        {
            // Only wires already Valid count against the input, so an output may feed many inputs,
            // and two ends on the same block never make a valid wire.
            return input != null && output != null && input.ParentBlock != output.ParentBlock &&
                !_configManager.Wires.Any(w => w != this && w.Valid && (w.End1.Node == input || w.End2.Node == input));
        }
    }
}
