// Namespaces that the game's files name only in a using line; nothing from them is used.
namespace SimpleJSON { }
namespace com.ootii.Messages { }
namespace DTO { }
namespace GameDTO { }
