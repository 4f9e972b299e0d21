/*
 * Compiles and runs C# script files with the Roslyn scripting API, either one file or every .cs
 * file under a folder. For each file, the shared Proxyer.Proxy is told a test begins and is given
 * the script path and its baseline. The script then runs with the Json.NET and ScriptTester
 * assemblies referenced and their namespaces imported, and finally the test is finished.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.CodeAnalysis.CSharp.Scripting;
using Microsoft.CodeAnalysis.Scripting;
using Newtonsoft.Json.Linq;

namespace ScriptTester
{
    public class ScriptRunner
    {
        public static void CallScriptFromFileDir(string a_file_dir)
        {
            if (a_file_dir == "")
            {
                return;
            }
            string searchPattern = "*.cs";
            try
            {
                // 获取所有符合模式的文件路径
                string[] files = Directory.GetFiles(a_file_dir, searchPattern, SearchOption.AllDirectories);
                // 逐个执行找到的脚本文件
                foreach (string file in files)
                {
                    // Any exception ends the whole loop, so files after a failing script are
                    // skipped and only its message is printed.
                    CallScriptFromFileName(file);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("发生错误: " + ex.Message);
            }
        }

        public static void CallScriptFromFileName(string a_file_path)
        {
            if (a_file_path == "")
            {
                return;
            }

            // 开始打印的相关统计
            Proxyer.Proxy.BeginExcuteTest();
            // 将脚本文件路径和基线文件传递到底层，方便结果判断和保存
            Proxyer.Proxy.SetScriptFilePath(a_file_path);
            // The baseline sits next to the script with ".bsl" appended, e.g. "a\test.cs" reads
            // "a\test.cs.bsl"; such files don't match "*.cs".
            Proxyer.Proxy.ReadBaseLine(a_file_path + ".bsl");

            // 关键步骤1： 从文件路径读取脚本内容
            FileStream fileStream = File.OpenRead(a_file_path);

            // 关键步骤2： 设置动态编译的脚本项目的运行环境，Newtonsoft.Json和ScriptTester是两个运行库，前者是我们自带的json库
            // 后者是双孪生关键代码，它主要包含三部分            
            // 1：访问cpp模型的代理类，proxy
            // 2：访问双孪生UI界面的代理类对象Proxyer
            // 3：digitalTwinConfig是上传双孪生UI界面的项目配置参数
            ScriptOptions options = ScriptOptions.Default;
            Assembly newtonAssembly = typeof(Newtonsoft.Json.Linq.JObject).Assembly;
            Assembly proxyerAssembly = typeof(ScriptTester.Proxyer).Assembly;
            Assembly digitalTwinConfigAssembly = typeof(ScriptTester.DigitalTwinConfig).Assembly;
            // Proxy and ConfigRef live in the msclr bridge, so a script calling Proxyer.Proxy
            // members or reading DigitalTwinConfig.UserConfig needs it too.
            Assembly proxyAssembly = typeof(Proxy).Assembly;

            options = options.AddReferences(newtonAssembly, proxyerAssembly, digitalTwinConfigAssembly, proxyAssembly);
            // 按照JObject和ScriptTester两个名称空间
            options = options.AddImports("Newtonsoft.Json.Linq");
            // With these imports a script can write JObject or Proxyer without a namespace.
            options = options.AddImports("ScriptTester");
            // 动态编译源代码
            var script = CSharpScript.Create(fileStream,options);
            // The diagnostics Compile returns are ignored; RunAsync then throws
            // CompilationErrorException on compile errors, and any throw from the script skips
            // FinishExcuteTest below.
            script.Compile();
            // 执行脚本
            script.RunAsync().GetAwaiter().GetResult();

            // 最后收尾，判定测试的状态
            Proxyer.Proxy.FinishExcuteTest();
        }
    }
}
