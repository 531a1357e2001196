// Stand-in for TextMesh Pro: the scripts import its namespace and use none of its types.
namespace TMPro { }
