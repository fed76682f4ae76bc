// Stand-in for the TouchScript library's namespaces, which the preview scripts import and use
// nothing of. An empty namespace is only seen inside its own assembly, so this file is compiled
// with the scripts.
namespace TouchScript { }
namespace TouchScript.Behaviors { }
