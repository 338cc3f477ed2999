// JsonData and JsonMapper are LitJson's (NuGet); the code names them with `using Jsons;` and without it.
global using JsonData = LitJson.JsonData;
global using JsonMapper = LitJson.JsonMapper;

namespace Jsons
{
}
