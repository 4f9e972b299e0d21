// Stand-in for the native OpenCascade modelling kernel under ParaModel's OCC bridge (OCC.OCCProxy),
// which can't be had here. It keeps what the bridge hands it (the models imported, the operation and
// manipulation modes, the custom data with the moves and rotations it gives, the pressed key and the
// export settings) and writes the export file it is asked for: a STEP (ISO-10303-21) file frame
// whose DATA section names each model, its moves/rotations and the export settings. No geometry is
// read or written.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace ParaModelKernel
{
    public class ModelKernel
    {
        private class Model
        {
            public string Path;
            public List<string> Placements = new List<string>();
        }

        private readonly List<Model> m_models = new List<Model>();
        private int m_operation_mode;
        private int m_manipulation_mode;
        private List<double> m_custom_data = new List<double>();
        private int m_pressed_key;

        private bool m_cut_hole;
        private string m_id_filter = "";
        private string m_text_filter = "";
        private string m_plane_thickness_mark = "";
        private int m_text_font_size;

        public bool ImportModel(string path)
        {
            if (!File.Exists(path))
                return false;
            m_models.Add(new Model { Path = path });
            return true;
        }

        public void RemoveModels()
        {
            m_models.Clear();
        }

        public int OperationMode
        {
            get { return m_operation_mode; }
            set { m_operation_mode = value; }
        }

        public int ManipulationMode
        {
            get { return m_manipulation_mode; }
            set { m_manipulation_mode = value; }
        }

        public int PressedKey
        {
            get { return m_pressed_key; }
            set { m_pressed_key = value; }
        }

        // In move mode (4) the data is an offset, in rotate mode (8) an axis and an angle; either is
        // applied to every model held.
        public void SetCustomData(List<double> data)
        {
            m_custom_data = new List<double>(data);
            string op = m_operation_mode == 4 ? "MOVE" : m_operation_mode == 8 ? "ROTATE" : null;
            if (op == null)
                return;
            string values = string.Join(",", m_custom_data.ConvertAll(v => v.ToString("R", CultureInfo.InvariantCulture)));
            foreach (var model in m_models)
                model.Placements.Add(op + "(" + m_manipulation_mode + ";" + values + ")");
        }

        public List<double> CustomData
        {
            get { return new List<double>(m_custom_data); }
        }

        public bool CutHole { get { return m_cut_hole; } set { m_cut_hole = value; } }
        public string IdFilter { get { return m_id_filter; } set { m_id_filter = value ?? ""; } }
        public string TextFilter { get { return m_text_filter; } set { m_text_filter = value ?? ""; } }
        public string PlaneThicknessMark { get { return m_plane_thickness_mark; } set { m_plane_thickness_mark = value ?? ""; } }
        public int TextFontSize { get { return m_text_font_size; } set { m_text_font_size = value; } }

        // Format 1 is STEP. Nothing is written for another format or when no model is held.
        public bool ExportModels(string path, int format)
        {
            if (format != 1 || m_models.Count == 0)
                return false;
            var text = new StringBuilder();
            text.AppendLine("ISO-10303-21;");
            text.AppendLine("HEADER;");
            text.AppendLine("FILE_DESCRIPTION(('ParaModel export'),'2;1');");
            text.AppendLine("FILE_NAME('" + Path.GetFileName(path) + "','" + DateTime.Now.ToString("s") + "',(''),(''),'','','');");
            text.AppendLine("FILE_SCHEMA(('AUTOMOTIVE_DESIGN'));");
            text.AppendLine("ENDSEC;");
            text.AppendLine("DATA;");
            text.AppendLine("/* EXPORT_SETTINGS CutHole=" + m_cut_hole + " IdFilter='" + m_id_filter + "' TextFilter='" + m_text_filter
                + "' PlaneThicknessMark='" + m_plane_thickness_mark + "' TextFontSize=" + m_text_font_size + " */");
            for (int i = 0; i < m_models.Count; ++i)
            {
                text.AppendLine("/* MODEL " + (i + 1) + " '" + m_models[i].Path + "' " + string.Join(" ", m_models[i].Placements) + " */");
            }
            text.AppendLine("ENDSEC;");
            text.AppendLine("END-ISO-10303-21;");
            File.WriteAllText(path, text.ToString());
            return true;
        }
    }
}
