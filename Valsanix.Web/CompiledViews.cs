using Microsoft.AspNetCore.Razor.Hosting;

// The views of 007_AspNetCore come compiled, without their .cshtml, so they are registered here.
[assembly: RazorCompiledItem(typeof(AspNetCore.Views_Home_ResultRoutes), "mvc.1.0.view", "/Views/Home/ResultRoutes.cshtml")]
[assembly: RazorCompiledItem(typeof(AspNetCore.Views_Home_RouteNotFound), "mvc.1.0.view", "/Views/Home/RouteNotFound.cshtml")]
[assembly: RazorCompiledItem(typeof(AspNetCore.Views_Home_RoutesList), "mvc.1.0.view", "/Views/Home/RoutesList.cshtml")]
