using System;
using System.Collections.Generic;

namespace SyvaTo
{
    /// <summary>
    /// Holds one provider per service type. Adding a second provider for a type already present
    /// throws rather than replacing the first.
    /// </summary>
    public class IEServiceContainer : IServiceProvider
    {
        private Dictionary<Type, object> services =
            new Dictionary<Type, object>();

        /// <summary>
        /// AddService, después de ser llamado, de ser posible, este ServiceProvider
        /// ya estará disponible en el resto de la aplicación, y por ende podrá ser
        /// usado más adelante. Lanza una excepción si ya existe un proveedor de ese tipo.
        /// </summary>
        /// <param name="Service">Tipo de servicio o proveedor de servicio</param>
        /// <param name="Provider">Proveedor del servicio</param>
        public void AddService(Type Service, object Provider)
        {
            if (services.ContainsKey(Service))
                throw new Exception("The service container already has a service provider of type " + Service.Name);
            services.Add(Service, Provider);
        }

        /// <summary>
        /// Limpia y remueve todos los proveedores y servicios actuales
        /// </summary>
        public void Clear()
        {
            // The keys are copied first because removing entries while enumerating the dictionary
            // would throw.
            List<Type> services = new List<Type>();  

            foreach(KeyValuePair<Type, object> kvp in this.services)
			{
                services.Add(kvp.Key);
			}
           
            foreach(Type T in services)
			{
                // The graphics device service survives Clear, so it stays registered while every
                // other service is dropped.
                if(T != typeof(Microsoft.Xna.Framework.Graphics.IGraphicsDeviceService))
                this.services.Remove(T);
			}
        }

        /// <summary>
        /// Returns the first type whose registered provider is this same reference. If one provider
        /// is registered under several types, which type comes back depends on dictionary order.
        /// </summary>
        public bool IsService(object Object, out Type ServiceType)
        {
            if (services.ContainsValue(Object))
            {
                foreach (KeyValuePair<Type, object> kvp in services)
                {
                    if (kvp.Value == Object)
                    {
                        ServiceType = kvp.Key;
                        return true;
                    }
                }
            }
            ServiceType = null;
            return false;
        }

        /// <summary>
        /// A missing type throws instead of returning null, so callers must check ContainsService
        /// first.
        /// </summary>
        public object GetService(Type Service)
        {
            foreach (Type T in services.Keys)
            {
                if (T == Service)
                    return services[T];
            }
            throw new Exception("The service container does not contain a service provider of type " + Service.Name);
        }

        /// <summary>
        /// Sintaxis del Método con parámetro de tipo (Atajo): GetService(tipo del servicio)
        /// Nota: Obtiene del container el servicio registrado con el tipo T.
        /// </summary>
        /// <typeparam name="T">Tipo de servicio a obtener</typeparam>
        /// <returns>Retorna el servicio de tipo T registrado en el container</returns>
        public T GetService<T>()
        {
            object Object = GetService(typeof(T));

            // The default value is returned only when null itself was registered, because a
            // missing type already threw inside GetService.
            if (Object != null)
                return (T)Object;

            return default(T);
        }

        public void RemoveService(Type Service)
        {
            // Removing a type that is not registered does nothing.
            if(services.ContainsKey(Service))
            services.Remove(Service);
        }

        /// <summary>
        /// Verifica que el servicio especificado esté o no dentro del container de servicios.
        /// </summary>
        /// <param name="Service">Servicio a examinar si está en el container</param>
        /// <returns>True si el servicio existe dentro del container, caso contrario false.</returns>
        public bool ContainsService(Type Service)
        {
            return services.ContainsKey(Service);
        }
    }
}
