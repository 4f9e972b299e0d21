/*
 * Turns raw socket text into part-editor commands for an EditWorkpieceInitiator. Handle keeps only
 * the text before the first "#partEditor" marker, ignores messages without it, parses the rest as
 * JSON and logs unparsable text at level 3. Execute then routes "init" to RecordClient with the
 * sending connection and "editEnd" to NotifyEditorEnd; any other cmd is dropped.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Net.Sockets;

namespace DigitalTwin
{
    using static DigitalTwin.Proxyer;
    class PartEditorMessageHandler : MessageHandlerBase
    {
        public PartEditorMessageHandler(EditWorkpieceInitiator editWorkpieceInitiator)
        {
            this._editWorkpieceInitiator = editWorkpieceInitiator;
        }

        public override void Handle(TCPMessage tcpMessage)
        {
            // Stored before the suffix check, so even an ignored message changes which connection
            // a later init records.
            _tcpClient = tcpMessage.client;
            String msg = tcpMessage.message;
            int hotmark = msg.IndexOf(EditWorkpieceInitiator.SocketCmdSuffix);
            if (hotmark < 0)
            {
                return;
            }
            msg = msg.Substring(0, hotmark);

            Proxy.AddLog("Handle msg: " + msg);
            JObject jsonCmd;
            try
            {
                jsonCmd = JObject.Parse(msg);
            }
            catch
            {
                Proxy.AddLog(LanguageManager.Instance["main_invalid_tcp_msg"] + msg, 3);
                return;
            }

            Execute(jsonCmd);
        }

        private void Execute(JObject jsonCmd)
        {
            // A missing "cmd" key gives null, which matches neither branch.
            string cmdStr = jsonCmd["cmd"]?.ToString();
            if (cmdStr == "init")
            {
                _editWorkpieceInitiator.RecordClient(this._tcpClient);
                return;
            }

            if (cmdStr == "editEnd")
            {
                _editWorkpieceInitiator.NotifyEditorEnd();
                return;
            }
        }

        private TcpClient _tcpClient;

        private EditWorkpieceInitiator _editWorkpieceInitiator;

    }
}
