/*
 * AutoMapper profile that currently defines no mappings.
 */
using AutoMapper;

namespace EvviRel.WhatsApp;

public class WhatsAppApplicationAutoMapperProfile : Profile
{
    public WhatsAppApplicationAutoMapperProfile()
    {
    }
}
