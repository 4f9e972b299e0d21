/*
 * Holds one ModelKernel, created together with the proxy, and forwards every call and property
 * access to it unchanged. The get/set pairs read and write kernel properties directly, with no
 * checks or conversion here. onKeyDown stores a key code and onKeyUp resets it to 0, so the kernel
 * sees at most one pressed key at a time.
 */
using System.Collections.Generic;
using ParaModelKernel;

namespace OCC
{
    /// <summary>
    /// Bridge to the OpenCascade modelling kernel: each member is one call into the kernel.
    /// Operation modes: 0 none, 1 measure, 2 build, 4 move, 8 rotate, 16 manual assembly.
    /// </summary>
    public class OCCProxy
    {
        /// <summary>
        /// Each OCCProxy has its own kernel, so models imported through one proxy are not seen by
        /// another.
        /// </summary>
        private ModelKernel m_kernel = new ModelKernel();

        public bool importModel(string path) { return m_kernel.ImportModel(path); }
        public void removeModels() { m_kernel.RemoveModels(); }

        public void switchOperationMode(int mode) { m_kernel.OperationMode = mode; }
        public void setManipulationMode(int mode) { m_kernel.ManipulationMode = mode; }
        public void setCustomData(List<double> data) { m_kernel.SetCustomData(data); }

        public void onKeyDown(int key) { m_kernel.PressedKey = key; }
        /// <summary>
        /// Clears whichever key is stored, whatever key was released.
        /// </summary>
        public void onKeyUp() { m_kernel.PressedKey = 0; }

        public bool exportModels(string path, int format) { return m_kernel.ExportModels(path, format); }

        public bool getCutHole() { return m_kernel.CutHole; }
        public void setCutHole(bool cut_hole) { m_kernel.CutHole = cut_hole; }
        public string getIdFilter() { return m_kernel.IdFilter; }
        public void setIdFilter(string filter) { m_kernel.IdFilter = filter; }
        public string getTextFilter() { return m_kernel.TextFilter; }
        public void setTextFilter(string filter) { m_kernel.TextFilter = filter; }
        public string getPlaneThicknessMark() { return m_kernel.PlaneThicknessMark; }
        public void setPlaneThicknessMark(string mark) { m_kernel.PlaneThicknessMark = mark; }
        public int getTextFontSize() { return m_kernel.TextFontSize; }
        public void setTextFontSize(int size) { m_kernel.TextFontSize = size; }
    }
}
