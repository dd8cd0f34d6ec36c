using System.Text; namespace LorreTia { public interface IBiHuaFilter { bool isWeNeed(string zi); } public interface IBuildCommand { StringBuilder build(QueryInfoStructure infoStructure); }}
