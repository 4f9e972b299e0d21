/*
 * Passes UI requests to a shared AppProxy as named string commands with JSON or text payloads.
 * Cropping and noise each run inside a named transaction that is opened and then closed with
 * success. Parameter reads use ExecuteGetCmd and writes use ExecuteCmd under the same command
 * name. AppProxy is static but is assigned only in the constructor, so a Proxyer must be created
 * before any static method runs.
 */
using System.Windows;
using Newtonsoft.Json.Linq;
using Box = PCR.Box;
using AddNoiseCube = PCR.AddNoiseCube;

namespace PCR
{
    public class Proxyer
    {
        /// <summary>
        /// Command identifiers passed as the first argument to ExecuteCmd or ExecuteGetCmd.
        /// </summary>
        public static readonly string SyncCfgCmd = "SyncCfgCmd";
        public static readonly string ReadFileCmd = "ReadFileCmd";
        public static readonly string CropCloudCmd = "CropCloudCmd";
        public static readonly string AddNoiseCmd = "AddNoiseCmd";
        public static readonly string ConfigForUICmd = "ConfigForUICmd";
        public static readonly string FileSaveCmd = "FileSaveCmd";
        public static readonly string HttpMessageCmd = "HttpMessageCmd";

        public static readonly string ReconstructCmd = "ReconstructCmd";
        public static readonly string ConfigForReconstructorCmd = "ConfigForReconstructorCmd";
        public static readonly string ConfigForRootCmd = "ConfigForRootCmd";
        public static readonly string ReverseCoorAxisCmd = "ReverseCoorAxisCmd";
        public static readonly string RestoreDefaultParametersCmd = "RestoreDefaultParametersCmd";
        public static AppProxy AppProxy { get; set; }

        /// <summary>
        /// Each new instance replaces the AppProxy that all static methods share.
        /// </summary>
        public Proxyer()
        {
            AppProxy = new AppProxy();
        }

        public static void CropCloud(Box box)
        {
            // The begin/end pair brackets the command as one transaction; EndTransation(true)
            // marks it as completed.
            AppProxy.BeginTransaction("CropCloud");
            AppProxy.ExecuteCmd(CropCloudCmd, box.ToJsonString());
            AppProxy.EndTransation(true);
        }

        public static void AddNoise(AddNoiseCube addNoiseCube)
        {
            AppProxy.BeginTransaction("AddNoise");
            AppProxy.ExecuteCmd(AddNoiseCmd, addNoiseCube.ToJsonString());
            AppProxy.EndTransation(true);
        }

        public static void ConfigForUI(ConfigForUI configForUI)
        {
            AppProxy.ExecuteCmd(ConfigForUICmd, configForUI.ToJsonString());
        }

        /// <summary>
        /// Callers must pair this with NewUndoRedoEnd so that several commands form one
        /// transaction.
        /// </summary>
        public static void NewUndoRedoBegin()
        {
            AppProxy.BeginTransaction("NewUndoRedo");
        }

        public static void NewUndoRedoEnd(bool success)
        {
            AppProxy.EndTransation(success);
        }

        /// <summary>
        /// The name selects what is returned; ParameterWindow asks for "ParamValue" and "ParamName"
        /// and parses each as a JSON object.
        /// </summary>
        public static string GetReconstructorParam(string name)
        {
           return AppProxy.ExecuteGetCmd(ConfigForReconstructorCmd, name);
        }

        public static string GetRootParam(string name)
        {
            return AppProxy.ExecuteGetCmd(ConfigForRootCmd, name);
        }

        /// <summary>
        /// Sends the complete values JSON text, as produced by ParameterWindow.SaveParameter.
        /// </summary>
        public static void SetReconstructorParam(string param)
        {
            AppProxy.ExecuteCmd(ConfigForReconstructorCmd, param);
        }

        public static void SetRootParam(string param)
        {
            AppProxy.ExecuteCmd(ConfigForRootCmd, param);
        }

        public static void RestoreDefaultParameters()
        {
            // The payload is a fixed "_" and carries no caller data.
            AppProxy.ExecuteCmd(RestoreDefaultParametersCmd, "_");
        }

    }
}
